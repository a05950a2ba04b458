public partial class SM_destroyThisTimed
{
	/// <summary>
	/// The scene never sets it, so it keeps its default of zero.
	/// </summary>
	public int destroyTime;
}
