// Stand-in for Unity's UI (UnityEngine.UI, with Canvas, CanvasGroup, CanvasRenderer and UIVertex): plain holders of text, colour, sprite and value; events call their listeners; nothing draws or lays out.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public float scaleFactor = 1f;
        public float referencePixelsPerUnit = 100f;
        public bool pixelPerfect;
        public bool overridePixelPerfect;
        public bool overrideSorting;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public int targetDisplay;
        /// <summary>
        /// Always 0 here; Unity reports the order in which the canvas is drawn.
        /// </summary>
        public int renderOrder { get { return 0; } }
        public bool isRootCanvas
        {
            get
            {
                for (var t = transform != null ? transform.parent : null; t != null; t = t.parent)
                    if (t.GetComponent<Canvas>() != null) return false;
                return true;
            }
        }
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (var t = transform != null ? transform.parent : null; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
        /// <summary>
        /// Does nothing here; Unity runs pending canvas layout and graphic rebuilds.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    public sealed class CanvasRenderer : Component
    {
        Color rendererColor = Color.white;
        public bool cull;
        public bool cullTransparentMesh;
        /// <summary>
        /// Always false here, since nothing tracks movement; Unity reports whether a change has
        /// invalidated the renderer's generated geometry.
        /// </summary>
        public bool hasMoved { get { return false; } }
        public void SetColor(Color color) { rendererColor = color; }
        public Color GetColor() { return rendererColor; }
        public void SetAlpha(float alpha) { rendererColor.a = alpha; }
        public float GetAlpha() { return rendererColor.a; }
        public void Clear() { }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public Vector2 uv2;
        public Vector2 uv3;

        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = Vector3.back,
            tangent = new Vector4(1f, 0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255),
            uv0 = Vector2.zero,
            uv1 = Vector2.zero,
            uv2 = Vector2.zero,
            uv3 = Vector2.zero
        };
    }
}

namespace UnityEngine.UI
{
    // ---- graphics ----
    public class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        /// <summary>
        /// Null in this stub, so material is null unless one is set; Unity's Graphic falls back to
        /// the canvas default material.
        /// </summary>
        public virtual Material defaultMaterial { get { return null; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
        public virtual Material materialForRendering { get { return material; } }
        public virtual Texture mainTexture { get { return null; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return gameObject != null ? GetComponentInParent<Canvas>() : null; } }
        public int depth { get { return -1; } }

        // The engine keeps a CanvasRenderer beside every Graphic; cross-fades land on it at once.
        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (gameObject == null) return null;
                var r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// These dirty marks do nothing here, as nothing is rebuilt; Unity queues a layout, mesh or
        /// material rebuild for the canvas.
        /// </summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        /// <summary>
        /// Does nothing here; Unity's Image and RawImage resize the RectTransform to their sprite's
        /// or texture's size.
        /// </summary>
        public virtual void SetNativeSize() { }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        }
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            var r = canvasRenderer;
            if (r == null || (!useRGB && !useAlpha)) return;
            Color current = r.GetColor();
            if (!useRGB) targetColor = new Color(current.r, current.g, current.b, targetColor.a);
            else if (!useAlpha) targetColor = new Color(targetColor.r, targetColor.g, targetColor.b, current.a);
            r.SetColor(targetColor);
        }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var r = canvasRenderer;
            if (r != null) r.SetAlpha(alpha);
        }
    }

    public class MaskableGraphic : Graphic
    {
        [Serializable] public class CullStateChangedEvent : UnityEvent<bool> { }
        [SerializeField] bool m_Maskable = true;
        [SerializeField] CullStateChangedEvent m_OnCullStateChanged = new CullStateChangedEvent();
        public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
        public bool isMaskingGraphic { get; set; }
        public CullStateChangedEvent onCullStateChanged { get { return m_OnCullStateChanged; } set { m_OnCullStateChanged = value; } }
        public virtual void RecalculateClipping() { }
        public virtual void RecalculateMasking() { }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public bool alignByGeometry { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public HorizontalWrapMode horizontalOverflow { get; set; } = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow { get; set; } = VerticalWrapMode.Truncate;
        public float lineSpacing { get; set; } = 1f;
        /// <summary>
        /// Fixed at 1 here; Unity derives it from the canvas scale factor or the font's size.
        /// </summary>
        public float pixelsPerUnit { get { return 1f; } }

        // A rough size (half the font size per character, one font size per line), as nothing lays out glyphs here.
        public virtual float preferredWidth
        {
            get { return string.IsNullOrEmpty(m_Text) ? 0f : m_Text.Split('\n').Max(l => l.Length) * fontSize * 0.5f; }
        }
        public virtual float preferredHeight
        {
            get { return string.IsNullOrEmpty(m_Text) ? 0f : m_Text.Split('\n').Length * fontSize * lineSpacing; }
        }
        public virtual float minWidth { get { return 0f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float flexibleHeight { get { return -1f; } }
        public void FontTextureChanged() { }
    }

    public class Image : MaskableGraphic, ICanvasRaycastFilter
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        public enum Origin360 { Bottom, Right, Top, Left }

        [SerializeField] Sprite m_Sprite;
        Sprite m_OverrideSprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        // Reads give the sprite shown: the override when one is set, else the sprite.
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
        public Type type { get; set; } = Type.Simple;
        public bool preserveAspect { get; set; }
        public bool fillCenter { get; set; } = true;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Math.Max(0f, Math.Min(1f, value)); } }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public float alphaHitTestMinimumThreshold { get; set; }
        public bool useSpriteMesh { get; set; }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
        /// <summary>
        /// Always true here, so alphaHitTestMinimumThreshold has no effect; Unity rejects points
        /// where the sprite's alpha falls below that threshold when it is above 0.
        /// </summary>
        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture { get { return m_Texture; } }
    }

    // ---- selectables ----
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }

        // The target graphic as an Image: a control built in the scene has its background Image beside it.
        public Image image
        {
            get
            {
                // Unity's image property only casts targetGraphic; this stub also fills an empty
                // target with the Graphic on the object, adding an Image when there is none.
                if (m_TargetGraphic == null && gameObject != null)
                    m_TargetGraphic = GetComponent<Graphic>() ?? gameObject.AddComponent<Image>();
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        // Interactable when its own flag is set and no CanvasGroup above it turns interaction off.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) stop = true;
                }
                if (stop) break;
            }
            return true;
        }

        protected override void Awake()
        {
            if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        /// <summary>
        /// Nothing in this stub invokes onClick; Unity calls it when the button is clicked or
        /// submitted while active and interactable.
        /// </summary>
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Toggle : Selectable
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        public ToggleTransition toggleTransition = ToggleTransition.Fade;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        // Setting isOn to a new value calls onValueChanged, as in the engine.
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            PlayEffect(toggleTransition == ToggleTransition.None);
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void PlayEffect(bool instant)
        {
            if (graphic == null) return;
            graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            PlayEffect(true);
        }
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        /// <summary>
        /// Held only: the fill and handle are never moved here; Unity repositions their anchors to
        /// show the value.
        /// </summary>
        public RectTransform fillRect;
        public RectTransform handleRect;
        public Direction direction = Direction.LeftToRight;
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }

        // Kept between minValue and maxValue (whole when wholeNumbers); a change calls onValueChanged.
        public virtual float value
        {
            get { return wholeNumbers ? (float)Math.Round(m_Value) : m_Value; }
            set { Set(value); }
        }
        public float normalizedValue
        {
            get { return Math.Abs(maxValue - minValue) < 1e-6f ? 0f : Math.Max(0f, Math.Min(1f, (value - minValue) / (maxValue - minValue))); }
            set { this.value = minValue + (maxValue - minValue) * Math.Max(0f, Math.Min(1f, value)); }
        }
        public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

        float ClampValue(float input)
        {
            float n = input < minValue ? minValue : input > maxValue ? maxValue : input;
            if (wholeNumbers) n = (float)Math.Round(n);
            return n;
        }
        protected virtual void Set(float input, bool sendCallback = true)
        {
            float n = ClampValue(input);
            if (m_Value == n) return;
            m_Value = n;
            if (sendCallback) m_OnValueChanged.Invoke(n);
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        bool allowInput;

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        // The grey hint shown while empty: a field built in the scene has it as a child.
        public Graphic placeholder
        {
            get
            {
                // Unity's placeholder getter only returns the field; this stub creates a child
                // object with a Text the first time it is read while unset.
                if (m_Placeholder == null && gameObject != null)
                {
                    var go = new GameObject("Placeholder");
                    go.transform.SetParent(transform, false);
                    m_Placeholder = go.AddComponent<Text>();
                }
                return m_Placeholder;
            }
            set { m_Placeholder = value; }
        }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public OnValidateInput onValidateInput { get; set; }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; } = ContentType.Standard;
        public LineType lineType { get; set; } = LineType.SingleLine;
        public InputType inputType { get; set; } = InputType.Standard;
        public CharacterValidation characterValidation { get; set; } = CharacterValidation.None;
        public bool readOnly { get; set; }
        public bool multiLine { get { return lineType != LineType.SingleLine; } }
        public char asteriskChar { get; set; } = '*';
        public bool isFocused { get { return allowInput; } }

        // Setting text keeps it within characterLimit and calls onValueChanged when it changes.
        public string text { get { return m_Text; } set { SetText(value, true); } }
        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        void SetText(string value, bool sendCallback)
        {
            if (m_Text == value) return;
            // Only line breaks, tabs and the limit are applied here. Unity also strips null
            // characters and runs onValidateInput or characterValidation over each character.
            value = Kept(value, lineType == LineType.SingleLine, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (sendCallback) m_OnValueChanged.Invoke(m_Text);
            UpdateLabel();
        }

        // What a field keeps of the text it is given (TMP_InputField's too): none is empty, a single-line field drops line
        // breaks and tabs, and a characterLimit above 0 cuts it.
        internal static string Kept(string value, bool singleLine, int characterLimit)
        {
            if (value == null) value = string.Empty;
            if (singleLine) value = value.Replace("\n", "").Replace("\t", "");
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            return value;
        }

        void UpdateLabel()
        {
            if (m_TextComponent == null) return;
            m_TextComponent.text = inputType == InputType.Password ? new string(asteriskChar, m_Text.Length) : m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        public void ForceLabelUpdate() { UpdateLabel(); }
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            // Focus starts at once here; Unity sets isFocused only at the update after this call.
            allowInput = true;
        }
        // Ending an edit of an interactable field calls onEndEdit with the text, as the engine does.
        public void DeactivateInputField()
        {
            if (!allowInput) return;
            allowInput = false;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            if (IsInteractable()) m_OnEndEdit.Invoke(m_Text);
        }

        protected override void OnDisable() { allowInput = false; base.OnDisable(); }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        public bool inertia = true;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 m_Velocity;
        float m_Horizontal;
        float m_Vertical = 1f;

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        /// <summary>
        /// velocity only changes when set or cleared here; Unity's ScrollRect updates it every
        /// frame while the content is dragged or gliding.
        /// </summary>
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        // The scroll position is held as numbers (0 left/bottom, 1 right/top); a change calls onValueChanged.
        public Vector2 normalizedPosition
        {
            get { return new Vector2(m_Horizontal, m_Vertical); }
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }
        public float horizontalNormalizedPosition { get { return m_Horizontal; } set { SetNormalizedPosition(value, 0); } }
        public float verticalNormalizedPosition { get { return m_Vertical; } set { SetNormalizedPosition(value, 1); } }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (axis == 0)
            {
                if (m_Horizontal == value) return;
                m_Horizontal = value;
            }
            else
            {
                if (m_Vertical == value) return;
                m_Vertical = value;
            }
            // Fires at once on each change here, and no content moves; Unity moves the content and
            // raises onValueChanged from LateUpdate once its position has changed.
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        public virtual void StopMovement() { m_Velocity = default(Vector2); }
        protected override void OnDisable() { m_Velocity = default(Vector2); base.OnDisable(); }
    }

    /// <summary>
    /// Holds nothing and casts no rays here, unlike Unity's raycaster, which finds the graphics
    /// under a pointer.
    /// </summary>
    public class GraphicRaycaster : UIBehaviour { }

    // ---- layout (values only; nothing is laid out) ----
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public TextAnchor childAlignment { get; set; } = TextAnchor.UpperLeft;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
        public bool childScaleWidth { get; set; }
        public bool childScaleHeight { get; set; }
        public bool reverseArrangement { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }
        int m_ConstraintCount = 2;
        public Corner startCorner { get; set; } = Corner.UpperLeft;
        public Axis startAxis { get; set; } = Axis.Horizontal;
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; } = Vector2.zero;
        public Constraint constraint { get; set; } = Constraint.Flexible;
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); } }
    }

    // ---- mesh effects (kept for the game's own effects; nothing builds a mesh, so ModifyMesh is not called) ----
    public interface IMeshModifier
    {
        void ModifyMesh(Mesh mesh);
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        [NonSerialized] Graphic m_Graphic;
        protected Graphic graphic
        {
            get
            {
                if (m_Graphic == null) m_Graphic = GetComponent<Graphic>();
                return m_Graphic;
            }
        }
        protected override void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDidApplyAnimationProperties() { if (graphic != null) graphic.SetVerticesDirty(); }
        public virtual void ModifyMesh(Mesh mesh) { }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] bool m_UseGraphicAlpha = true;
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                const float max = 600f;
                m_EffectDistance = new Vector2(Math.Max(-max, Math.Min(max, value.x)), Math.Max(-max, Math.Min(max, value.y)));
            }
        }
        public bool useGraphicAlpha { get { return m_UseGraphicAlpha; } set { m_UseGraphicAlpha = value; } }
        /// <summary>
        /// Adds nothing here; Unity's Shadow adds a copy of the vertices offset by effectDistance
        /// in effectColor, and Outline adds four such copies.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public class Outline : Shadow { }

    // A mesh under construction: a list of vertices and a list of triangle indices.
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public VertexHelper() { }

        public int currentVertCount { get { return vertices.Count; } }
        public int currentIndexCount { get { return indices.Count; } }

        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void Dispose() { Clear(); }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }

        public void AddVert(UIVertex v) { vertices.Add(v); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            var v = UIVertex.simpleVert;
            v.position = position; v.color = color; v.uv0 = uv0;
            vertices.Add(v);
        }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0, Vector2 uv1, Vector3 normal, Vector4 tangent)
        {
            var v = UIVertex.simpleVert;
            v.position = position; v.color = color; v.uv0 = uv0; v.uv1 = uv1; v.normal = normal; v.tangent = tangent;
            vertices.Add(v);
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = vertices.Count;
            for (int i = 0; i < 4; i++) vertices.Add(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        // Appends the vertices and the indices as given (the indices are not shifted).
        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            if (verts != null) vertices.AddRange(verts);
            if (indices != null) this.indices.AddRange(indices);
        }

        // Replaces the mesh with the given triangle list: three vertices per triangle.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            vertices.Clear();
            indices.Clear();
            vertices.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) indices.Add(i);
        }

        // Fills stream with the triangle list: one vertex per index.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (int i in indices) stream.Add(vertices[i]);
        }
    }
}
