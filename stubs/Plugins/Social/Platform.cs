// Stand-in for the social sign-in/share SDK: the platforms the project signs in with or shares
// to. Callers without `using GarreTro` name it bare, so it stands in the global namespace.
public enum Platform
{
    WEIXIN,
    WEIXIN_CIRCLE,
    QQ,
    QZONE
}
