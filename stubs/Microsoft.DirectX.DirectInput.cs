// Stand-in for Managed DirectX DirectInput: the namespace this program imports; it calls no member of it.
namespace Microsoft.DirectX.DirectInput
{
}
