/// <summary>
/// Which player a check applies to: the lobby player or the PvP player.
/// </summary>
public enum MyCheckPlayerType
{
    LobbyPlayer,
    PvpPlayer
}
