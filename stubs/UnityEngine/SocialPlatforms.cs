// Stand-in for Unity's social platforms namespace and the editor namespace, which the game only names.
namespace UnityEngine.SocialPlatforms {
public interface IAchievement {
}
}

namespace UnityEditor { } // only `using UnityEditor;` under #if UNITY_EDITOR (GUIImage.cs:3); no members used
