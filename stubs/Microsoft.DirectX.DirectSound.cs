// Stand-in for Managed DirectX DirectSound (Windows-only, not available here): the sound device type
// the program declares (DirectX.device_snd). It calls no member of it, and the stand-in makes no sound.
namespace Microsoft.DirectX.DirectSound
{
	public class Device
	{
	}
}
