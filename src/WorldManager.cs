/// <summary>
/// Random numbers shared by the world's objects.
/// </summary>
public class WorldManager {

  public static System.Random Random = new System.Random();
}
