// Stand-in for Unity's social platforms namespace, which the game only names.
namespace UnityEngine.SocialPlatforms {
public interface IAchievement {
}
}
