// Stand-in for the Boo.Lang library, which no package registry serves here. PlayerFire.cs names the
// namespace in a using directive and uses nothing from it; an empty namespace is not kept in the
// built assembly, so it holds one internal marker type.
namespace Boo.Lang
{
	internal static class Marker
	{
	}
}
