// Stand-in for the Master Audio asset's AudioEventGroup: ICustomEventReceiver only names the type.
namespace DarkTonic.MasterAudio
{
	public class AudioEventGroup { }
}
