/// <summary>
/// The game's shared enums. Orphan and Levels values are used as indexes, so their order matters.
/// </summary>
public class Flags
{
	/// <summary>
	/// Boot's film list uses RightToy, WrongToy, Ghost and Warning for each orphan.
	/// </summary>
	public enum Movie { None, RightToy, WrongToy, Ghost, Piano, Warning }

	/// <summary>
	/// Jack is 10, so MAX at 11 is one past the last orphan: an array of MAX length covers None
	/// through Jack.
	/// </summary>
	public enum Orphan { None = 0, Agnes, Bertie, Clara, Dennis, Edna, Fred, Gwen, Harold, Ivy, Jack, MAX = 11 }

	public enum ToyType { None, KeyToMaze, Teddy, Doll, JingleBall, Train, Rattle }

	public enum Sex { Male, Female }

	/// <summary>
	/// Gallery, GameOver and LoseMovie follow as 2, 3 and 4, the order of the level sets in
	/// GameLevels.Boot.
	/// </summary>
	public enum Levels { MainMenu = 0, World = 1, Gallery, GameOver, LoseMovie }

	/// <summary>
	/// AudioManager.ReturnMusic indexes its music array by these values, so Boot builds the clips
	/// in this order.
	/// </summary>
	public enum MusicType { MainMenu, WonGame, GameOverWin, GameOverLose }

	public enum EndGame { None, Win, Lose }

	public enum Quadrant { Outside, Inside, InsideBuilding, InsideMaze, InCellar }

	public enum HuntsmanState { Crouch, InRafters, LookingForPlayer, ReturnToHidingSpot, Hide, WaitingToZapPlayer }

	public enum PathNodeAction { Idle, Walk, RightTurn, LeftTurn, AroundLeft, AroundLeftAndWalk, AroundRight, AroundRightAndWalk, Crouch, AroundRandomAndWalk }

	public enum NodeQuadrant { None, Start, End, East, NorthEast, NorthNorthEast, NorthNorthWest, NorthWest, SouthEast, SoutSouthEast, SoutSouthWest, SouthWest, WestNorthWest, WestSouthWest }

	public enum NodeCommand { AllOff, CheckInQuadrant }

	public enum InGameHelpTextFlags { Interact, PickUp, Drop, Torch }

	public enum ButtonMode { None, Resume, MainMenu }

	public enum PropAction { ApplyGravity, MakeNoise }
}
