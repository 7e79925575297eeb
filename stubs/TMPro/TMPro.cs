// Stand-in for TextMesh Pro (TMPro): text components that hold text, colour, size and style, and an input field whose events call their listeners; nothing is rendered.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264, TopFlush = 272, TopGeoAligned = 288,
        Left = 513, Center = 514, Right = 516, Justified = 520, Flush = 528, CenterGeoAligned = 544,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032, BottomFlush = 1040, BottomGeoAligned = 1056,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052, BaselineJustified = 2056, BaselineFlush = 2064, BaselineGeoAligned = 2080,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100, MidlineJustified = 4104, MidlineFlush = 4112, MidlineGeoAligned = 4128,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196, CaplineJustified = 8200, CaplineFlush = 8208, CaplineGeoAligned = 8224,
        Converted = 65535
    }

    [Flags]
    public enum FontStyles
    {
        Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32,
        Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512
    }

    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5, Linked = 6 }

    public class TMP_FontAsset : ScriptableObject
    {
        public Material material;
    }

    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;

        public virtual string text { get { return m_text; } set { m_text = value; } }
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }
        public float fontSize { get; set; } = 36f;
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public FontStyles fontStyle { get; set; } = FontStyles.Normal;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public bool richText { get; set; } = true;
        public bool enableWordWrapping { get; set; } = true;
        public TextOverflowModes overflowMode { get; set; } = TextOverflowModes.Overflow;
        public float characterSpacing { get; set; }
        public float wordSpacing { get; set; }
        public float lineSpacing { get; set; }
        public float paragraphSpacing { get; set; }
        public bool isRightToLeftText { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public Vector4 margin { get; set; }

        // The alpha of the text colour.
        public float alpha
        {
            get { return color.a; }
            set { Color c = color; c.a = value; color = c; }
        }

        // A rough size (half the font size per character, one font size per line), as nothing lays out glyphs here.
        public float preferredWidth
        {
            get
            {
                if (string.IsNullOrEmpty(m_text)) return 0f;
                int longest = 0;
                foreach (var line in m_text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }
        public float preferredHeight { get { return string.IsNullOrEmpty(m_text) ? 0f : m_text.Split('\n').Length * fontSize; } }

        public void SetText(string sourceText) { text = sourceText; }
        public void SetText(string sourceText, bool syncTextInputBox) { text = sourceText; }
        public void SetText(StringBuilder sourceText) { text = sourceText == null ? string.Empty : sourceText.ToString(); }
        public void SetText(string sourceText, float arg0) { SetText(sourceText, new[] { arg0 }); }
        public void SetText(string sourceText, float arg0, float arg1) { SetText(sourceText, new[] { arg0, arg1 }); }
        public void SetText(string sourceText, float arg0, float arg1, float arg2) { SetText(sourceText, new[] { arg0, arg1, arg2 }); }

        // TextMesh Pro's own format: {i} puts argument i as a whole number, {i:n} with n decimals.
        void SetText(string format, float[] args)
        {
            if (format == null) { text = string.Empty; return; }
            var sb = new StringBuilder();
            for (int i = 0; i < format.Length; i++)
            {
                int close = format[i] == '{' ? format.IndexOf('}', i) : -1;
                if (close > i)
                {
                    string spec = format.Substring(i + 1, close - i - 1);
                    string[] parts = spec.Split(':');
                    int index, decimals = 0;
                    if (int.TryParse(parts[0], out index) && index >= 0 && index < args.Length
                        && (parts.Length == 1 || int.TryParse(parts[1], out decimals)))
                    {
                        sb.Append(args[index].ToString("F" + Math.Max(0, decimals), CultureInfo.InvariantCulture));
                        i = close;
                        continue;
                    }
                }
                sb.Append(format[i]);
            }
            text = sb.ToString();
        }

        /// <summary>
        /// Does nothing in this stub, whereas TextMesh Pro regenerates the text mesh and its text
        /// info at once when this is called.
        /// </summary>
        public virtual void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) { }
        /// <summary>
        /// Returns the stored text with any rich-text tags left in, while TextMesh Pro returns the
        /// text with its tags removed.
        /// </summary>
        public string GetParsedText() { return m_text; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Digit, Integer, Decimal, Alphanumeric, Name, Regex, EmailAddress, CustomValidator }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }

        [SerializeField] protected TMP_Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] SubmitEvent m_OnSubmit = new SubmitEvent();
        [SerializeField] SelectionEvent m_OnSelect = new SelectionEvent();
        [SerializeField] SelectionEvent m_OnDeselect = new SelectionEvent();
        bool allowInput;

        public TMP_Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        // The grey hint shown while empty: a field built in the scene has it as a child.
        public Graphic placeholder
        {
            get
            {
                // This stub makes a new TextMeshProUGUI child on the first read when none is set,
                // while TMP_InputField just returns the assigned graphic, which may be null.
                if (m_Placeholder == null && gameObject != null)
                {
                    var go = new GameObject("Placeholder");
                    go.transform.SetParent(transform, false);
                    m_Placeholder = go.AddComponent<TextMeshProUGUI>();
                }
                return m_Placeholder;
            }
            set { m_Placeholder = value; }
        }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public SubmitEvent onSubmit { get { return m_OnSubmit; } set { m_OnSubmit = value; } }
        public SelectionEvent onSelect { get { return m_OnSelect; } set { m_OnSelect = value; } }
        public SelectionEvent onDeselect { get { return m_OnDeselect; } set { m_OnDeselect = value; } }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; } = ContentType.Standard;
        public LineType lineType { get; set; } = LineType.SingleLine;
        public InputType inputType { get; set; } = InputType.Standard;
        public CharacterValidation characterValidation { get; set; } = CharacterValidation.None;
        public bool readOnly { get; set; }
        public bool richText { get; set; } = true;
        public bool multiLine { get { return lineType != LineType.SingleLine; } }
        public char asteriskChar { get; set; } = '*';
        public float pointSize { get; set; } = 14f;
        public TMP_FontAsset fontAsset { get; set; }
        public bool isFocused { get { return allowInput; } }

        // Setting text keeps it within characterLimit and calls onValueChanged when it changes.
        public string text { get { return m_Text; } set { SetText(value, true); } }
        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        void SetText(string value, bool sendCallback)
        {
            if (value == null) value = string.Empty;
            if (m_Text == value) return;
            // Only lineType and characterLimit reach the stored text in this stub; contentType and
            // characterValidation play no part, though TMP_InputField filters characters by them.
            value = InputField.Kept(value, lineType == LineType.SingleLine, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (sendCallback) m_OnValueChanged.Invoke(m_Text);
            UpdateLabel();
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
            allowInput = true;
        }
        // Ending an edit of an interactable field calls onEndEdit with the text, as TextMesh Pro does.
        public void DeactivateInputField(bool clearSelection = false)
        {
            if (!allowInput) return;
            allowInput = false;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            if (IsInteractable()) m_OnEndEdit.Invoke(m_Text);
        }

        protected override void OnDisable() { allowInput = false; base.OnDisable(); }
    }
}
