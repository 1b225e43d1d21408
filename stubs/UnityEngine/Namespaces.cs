// Stand-ins for namespaces that game files import but use no type of: UnityEngine.UI,
// UnityEngine.Events, UnityEngine.SceneManagement (scenes load through Application.LoadLevel) and
// the asset-bundle helper's AssetBundles. Each holds one empty type so the namespace exists.
namespace UnityEngine.UI { public class Graphic : MonoBehaviour { } }
namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace AssetBundles { public class AssetBundleManager : UnityEngine.MonoBehaviour { } }
