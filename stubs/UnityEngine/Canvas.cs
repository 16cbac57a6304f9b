// Plain stand-in of the Unity engine's Canvas, CanvasGroup and CanvasRenderer: UI state only, nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class CanvasRenderer : Component
    {
        Color m_Color = Color.white;

        public void SetColor(Color color) { m_Color = color; }
        public Color GetColor() { return m_Color; }
    }
}
