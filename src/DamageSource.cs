/// <summary>
/// Labels where damage came from; Default is the only value.
/// </summary>
public enum DamageSource {
	Default
}
