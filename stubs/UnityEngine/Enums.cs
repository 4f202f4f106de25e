// Stand-in for Unity's engine enums the game uses (SystemLanguage, RuntimePlatform, NetworkReachability).
namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, Japanese, ChineseSimplified, ChineseTraditional }
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer, OSXEditor }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
