/// <summary>
/// The second mode's hero: GenericSwipeScript drives it, and it attacks as PlayerController does.
/// </summary>
public class Game2PlayerController : PlayerController
{
}
