// Stand-in for Managed DirectX (Microsoft.DirectX), which is Windows-only: only the members this
// program calls. The stand-in devices never fail, so nothing throws this; the code only catches it.
namespace Microsoft.DirectX
{
	public class DirectXException : System.Exception { }
}
