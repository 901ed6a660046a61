/*
 * Checks the components the tasks rely on, called directly. Units come from the At and ChildOf
 * helpers, and each test drives methods or messages, then checks heading, health or velocity.
 */
using UnityEngine;
using Xunit;
using static TaskTests;

public class RuleTests
{
    [Fact]
    public void FlipperFacesLeftRightAndKeepsItsHeadingWhenLevel()
    {
        Flipper flipper = At(0, typeof(Flipper)).GetComponent<Flipper>();
        flipper.FaceTarget(At(-2).transform);
        Assert.Equal(-1, flipper.GetHeading());
        // A target at the same x leaves the heading at -1 rather than resetting it.
        flipper.FaceTarget(At(0).transform);
        Assert.Equal(-1, flipper.GetHeading());
        flipper.FaceTarget(At(2).transform);
        Assert.Equal(1, flipper.GetHeading());
        Assert.Equal(1, flipper.transform.localScale.x);
    }

    [Fact]
    public void HitBoxHitsEachStatsOncePerSwingUntilClear()
    {
        HitBox hitBox = At(0, typeof(HitBox)).GetComponent<HitBox>();
        hitBox.damage = 2;
        GameObject first = At(1, typeof(Stats), typeof(Collider2D)), second = At(2, typeof(Stats), typeof(Collider2D)), wall = At(3, typeof(Collider2D));
        // With damage 2, the repeat contact with first and the wall without Stats change nothing,
        // so both end at 8; after Clear, first can be hit again, to 6.
        foreach (GameObject target in new[] { first, second, first, wall })
        {
            hitBox.gameObject.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
        }
        Assert.Equal(8, first.GetComponent<Stats>().health);
        Assert.Equal(8, second.GetComponent<Stats>().health);
        hitBox.Clear();
        hitBox.gameObject.SendMessage("OnTriggerEnter2D", first.GetComponent<Collider2D>());
        Assert.Equal(6, first.GetComponent<Stats>().health);
    }

    [Fact]
    public void StatsKnocksBackAwayFromTheSourceOnlyWithKnockback()
    {
        GameObject unit = At(0, typeof(Stats), typeof(Rigidbody2D));
        Stats stats = unit.GetComponent<Stats>();
        // Direction comes from the source's side, not the force's sign: a source at 5 gives x -3
        // and one at -5 gives x 3. Without knockback the velocity stays; three hits of 1 leave 7.
        stats.ReceiveDamage(1, new Vector2(3, 1), At(5).transform, true, DamageSource.Default);
        Assert.Equal(new Vector2(-3, 1), unit.GetComponent<Rigidbody2D>().velocity);
        stats.ReceiveDamage(1, new Vector2(-3, 1), At(-5).transform, true, DamageSource.Default);
        Assert.Equal(new Vector2(3, 1), unit.GetComponent<Rigidbody2D>().velocity);
        stats.ReceiveDamage(1, new Vector2(9, 9), At(-5).transform, false, DamageSource.Default);
        Assert.Equal(new Vector2(3, 1), unit.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(7, stats.health);
    }

    [Fact]
    public void PhysicsMoveControllerArrivesAndTurnsAroundKeepingFallSpeed()
    {
        GameObject unit = At(0, typeof(Enemy.PhysicsMoveController), typeof(Rigidbody2D));
        Enemy.PhysicsMoveController mover = unit.GetComponent<Enemy.PhysicsMoveController>();
        Rigidbody2D body = unit.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(0, -9);
        // Not arrived: x velocity is -2 toward the target while the fall speed -9 stays. At x -1
        // the gap equals stopDistance 1 and counts as arrived despite the 3 in y.
        Assert.False(mover.MoveToPoint(new Vector3(-5, 3), 2, 1));
        Assert.Equal(new Vector2(-2, -9), body.velocity);
        Assert.True(mover.MoveToPoint(new Vector3(-1, 3), 2, 1));
        Assert.Equal(new Vector2(0, -9), body.velocity);
        // From x 0, 3 right of the center, the unit heads left at 2, and a second call keeps that.
        mover.Wander(new Vector3(-3, 0), 2, 3);
        Assert.Equal(-2, body.velocity.x);
        mover.Wander(new Vector3(-3, 0), 2, 3);
        Assert.Equal(-2, body.velocity.x);
    }

    [Fact]
    public void EncounterContainerAlarmsOnlyForItsOwnUnits()
    {
        GameObject cave = At(0, typeof(EncounterContainer)), crypt = At(0, typeof(EncounterContainer));
        ChildOf(crypt, "Skeleton");
        // Only the cave's child is in activeUnits, so only the cave is alarmed.
        EncounterContainer.activeUnits.Add(ChildOf(cave, "Bat"));
        Assert.True(cave.GetComponent<EncounterContainer>().IsAlarm());
        Assert.False(crypt.GetComponent<EncounterContainer>().IsAlarm());
    }
}
