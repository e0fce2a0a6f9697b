// Stand-in for the Unity engine (not Unity's code): namespaces that the scripts name in their
// usings but use nothing from.
namespace TMPro { }
namespace UnityEngine.AI { }
