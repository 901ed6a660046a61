/*
 * Behavior tree action that finds every active object with the given tag, picks the one nearest to
 * this agent, and stores its transform if it lies within maxDistance. It fails when no object has
 * the tag or the nearest one is too far away.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityGameObject
{
    [TaskCategory("Advanced/GameObject")]
    [TaskDescription("Gets the nearest element with a specific tag. Returns failure if no tag exists")]
    public class GetNearestTag : Action
    {
        [RequiredField]
        [Tooltip("String of the desired tag")]
        [SerializeField] private SharedString tag;
        [RequiredField]
        [Tooltip("Items beyond this distance will be ignored")]
        [SerializeField] private SharedFloat maxDistance;
        [RequiredField]
        [SerializeField] private SharedTransform storeTransform;

        public override TaskStatus OnUpdate()
        {
            GameObject[] objects = GameObject.FindGameObjectsWithTag(tag.Value);
            if (objects.Length == 0)
            {
                return TaskStatus.Failure;
            }
            // Starts from the first match; the nearest is then checked against maxDistance.
            GameObject closest = objects[0];

            // Linear scan from index 1; on a tie the earlier object stays, since only a strictly
            // smaller distance replaces it.
            for (int i = 1, max = objects.Length; i < max; i++)
            {
                float oldDist = Vector3.Distance(transform.position, closest.transform.position);
                float newDist = Vector3.Distance(transform.position, objects[i].transform.position);
                if (newDist < oldDist)
                {
                    closest = objects[i];
                }
            }

            // Failing here leaves storeTransform unchanged; an object exactly at maxDistance still
            // counts as within range.
            if (Vector3.Distance(transform.position, closest.transform.position) > maxDistance.Value)
            {
                return TaskStatus.Failure;
            }
            storeTransform.Value = closest.transform;
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            tag = null;
            maxDistance.Value = 10;
            storeTransform = null;
        }
    }
}
