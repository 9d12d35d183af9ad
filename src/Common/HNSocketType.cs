namespace Common
{
    /// <summary>
    /// 连接类型. Three sockets: the center server, the platform (hall) server and the room.
    /// Callers from several versions name the same socket differently; those names are aliases.
    /// </summary>
    public enum HNSocketType
    {
        Center,
        HNPlatSocket,
        Room,

        kSocketTypePlatform = HNPlatSocket,
        PlatForm = HNPlatSocket,
        PlatformSocket = HNPlatSocket,
        Hall = HNPlatSocket,
        HNHallType = HNPlatSocket,

        kSocketTypeRoom = Room,
        RoomSocket = Room,
        eSocket_Room = Room,
        SocketType_Room = Room,
    }
}
