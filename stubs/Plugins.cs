// Stand-ins for the plug-ins the scripts name: TextMesh Pro's font asset, Odin Inspector's list attribute, and the
// namespaces of EditingHandler's using lines, of which nothing is called.
namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object
    {
    }
}

namespace Sirenix.OdinInspector
{
    public class ListDrawerSettingsAttribute : System.Attribute
    {
        public int NumberOfItemsPerPage;
        public bool ShowItemCount;
        public bool ShowIndexLabels;
    }
}

namespace UnityEngine.SceneManagement
{
}

namespace DG.Tweening
{
}

namespace SimpleFileBrowser
{
}
