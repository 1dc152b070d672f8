namespace Nagument {
	/// <summary>
	/// A UI sprite: the same members as MSprite.
	/// </summary>
	public class MUIComponent : MSprite {
	}
}
