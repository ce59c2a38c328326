/// <summary>
/// The running game's state, one instance for the whole run.
/// </summary>
public class GameManager
{
	public static readonly GameManager Instance = new GameManager ();
	//level being played, 1 to 6
	public int currentLevel = 1;
	//1 on the first level, whose tutorial runs; 2 on the others
	public int selectedMode = 1;
	public bool isPause;
	public bool isGameOver;
	public bool isGameCompleted;
	//rings crossed in this level
	public int ringsCount;

	//back to a fresh level; the level and mode stay
	public void resetValues ()
	{
		isPause = false;
		isGameOver = false;
		isGameCompleted = false;
		ringsCount = 0;
	}
}
