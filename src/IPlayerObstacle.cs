/// <summary>
/// Something the player's couch meets on the slope.
/// </summary>
public interface IPlayerObstacle
{
}
