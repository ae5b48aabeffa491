/// <summary>
/// One shared instance holds the number of the level being played.
/// </summary>
public class GameManagerScript {

    public static readonly GameManagerScript SharedInstance = new GameManagerScript();

    public int current_level_playing;
}
