public partial class animation_blend
{
	/// <summary>
	/// The scene sets neither field, so both start at zero.
	/// </summary>
	public float BSvar;
	private float lockedUntil;
}
