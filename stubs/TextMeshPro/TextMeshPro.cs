// Stand-in for TextMesh Pro (TMPro): a text component holding its text; the engine's screen dump shows it.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
    }
}
