// Stand-in for the game engine's social platform namespaces, which GameService.cs imports and never uses.
namespace UnityEngine.SocialPlatforms
{
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
}
