// Stand-in for DevExpress.XtraEditors, .Controls, .Repository and .Behaviors (not served): the
// editors src/ uses, each built on the WinForms control it stands for. Each editor's Properties
// object (a RepositoryItem) implements ISupportInitialize and forwards to its control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum FormBorderEffect { Default, None, Shadow }
    public enum ImageAlignToText { None, LeftCenter, RightCenter }

    public class XtraForm : Form
    {
        /// <summary>
        /// Only held: the form draws the standard WinForms border, so a Shadow value draws no
        /// shadow, unlike DevExpress.
        /// </summary>
        public FormBorderEffect FormBorderEffect { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class ButtonImageOptions
    {
        private Image image;
        private ImageAlignToText alignment;
        internal event EventHandler Changed;
        public Image Image { get => image; set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public ImageAlignToText ImageToTextAlignment { get => alignment; set { alignment = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions.Changed += (s, e) =>
            {
                Image = ImageOptions.Image;
                if (ImageOptions.ImageToTextAlignment == ImageAlignToText.LeftCenter)
                { ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; }
                else if (ImageOptions.ImageToTextAlignment == ImageAlignToText.RightCenter)
                { ImageAlign = ContentAlignment.MiddleRight; TextImageRelation = TextImageRelation.TextBeforeImage; }
            };
        }
        public ButtonImageOptions ImageOptions { get; } = new ButtonImageOptions();
        /// <summary>
        /// Only held: the button keeps the standard WinForms look whatever style is set.
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance.Bind(this);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Only held, and it hides Label.BorderStyle, so the label never draws a border, while a
        /// DevExpress LabelControl draws the chosen one.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = CreateProperties(); }
        public RepositoryItemTextEdit Properties { get; }
        protected virtual RepositoryItemTextEdit CreateProperties() => new RepositoryItemTextEdit(this);
        public virtual object EditValue { get => Text; set => Text = value?.ToString() ?? ""; }
        /// <summary>
        /// Only held: hovering shows no tooltip, unlike DevExpress, which shows this text.
        /// </summary>
        public string ToolTip { get; set; }
    }

    /// <summary>A text box with buttons inside its right edge. Pressing a button does nothing by
    /// itself; a behavior (OpenFolderBehavior) attached by a BehaviorManager gives it its action.</summary>
    public class ButtonEdit : TextEdit
    {
        internal event EventHandler ButtonPressed;

        public ButtonEdit() { Properties.Buttons.Changed += (s, e) => CreateButtons(); }
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemButtonEdit(this);

        private void CreateButtons()
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i] is Button old) { Controls.RemoveAt(i); old.Dispose(); }
            foreach (var b in Properties.Buttons)
            {
                if (!b.Visible) continue;
                var image = b.ImageOptions?.Image;
                // Only a button with neither image nor caption shows "...", whatever its Kind, so
                // a Combo button shows no drop-down arrow as it would in DevExpress.
                var button = new Button
                {
                    Text = image == null && string.IsNullOrEmpty(b.Caption) ? "..." : b.Caption, Image = image,
                    Enabled = b.Enabled, Cursor = Cursors.Default, Width = b.Width > 0 ? b.Width : 22, TabStop = false,
                    BackColor = SystemColors.Control,
                };
                button.Click += (s, e) => ButtonPressed?.Invoke(this, EventArgs.Empty);
                Controls.Add(button);
            }
            LayoutButtons();
        }

        private void LayoutButtons()
        {
            int right = ClientSize.Width;
            foreach (Control c in Controls)
                if (c is Button b) { right -= b.Width; b.SetBounds(right, 0, b.Width, ClientSize.Height); }
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutButtons(); }
    }

    /// <summary>A number editor: Value and Text always agree (Text is parsed in the culture of the
    /// thread that sets it). Up/Down keys step by one; on leaving, Text is rewritten from Value.</summary>
    public class SpinEdit : TextEdit
    {
        private decimal number;

        /// <summary>
        /// No spin buttons are drawn, unlike the DevExpress SpinEdit. Only the Up and Down keys
        /// change the value, by one each time, and nothing sets another step.
        /// </summary>
        public SpinEdit() { TextAlign = HorizontalAlignment.Right; Text = "0"; }
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemSpinEdit(this);

        public decimal Value { get => number; set { number = value; Text = value.ToString(CultureInfo.CurrentCulture); } }
        public override object EditValue { get => number; set => Value = value == null ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture); }

        protected override void OnTextChanged(EventArgs e)
        {
            number = decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var v) ? v : 0m;
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) { Value += e.KeyCode == Keys.Up ? 1 : -1; e.Handled = true; }
            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e) { Value = number; base.OnLeave(e); }
    }

    /// <summary>A DateTimePicker that can be empty (it starts empty): EditValue is null or a
    /// DateTime; DateTime is DateTime.MinValue while empty. Shows Properties.DisplayFormat.FormatString.
    /// Picking a date from the drop-down fills it.</summary>
    public class DateEdit : DateTimePicker
    {
        private bool empty;

        public DateEdit()
        {
            Properties = new RepositoryItemDateEdit();
            Properties.Initialized += (s, e) => ApplyFormat();
            empty = true;
            ApplyFormat();
        }
        public RepositoryItemDateEdit Properties { get; }

        public object EditValue
        {
            get => empty ? null : (object)Value;
            set { if (value == null) { empty = true; ApplyFormat(); } else DateTime = Convert.ToDateTime(value, CultureInfo.CurrentCulture); }
        }

        public DateTime DateTime
        {
            get => empty ? DateTime.MinValue : Value;
            set
            {
                if (value < MinDate || value > MaxDate) { EditValue = null; return; }
                empty = false; Value = value; ApplyFormat();
            }
        }

        protected override void OnValueChanged(EventArgs e) { empty = false; ApplyFormat(); base.OnValueChanged(e); }
        protected override void OnCloseUp(EventArgs e) { empty = false; ApplyFormat(); base.OnCloseUp(e); }

        private void ApplyFormat()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = empty ? " " : Properties?.DisplayFormat.FormatString ?? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit(this); }
        public RepositoryItemCheckEdit Properties { get; }
        public object EditValue { get => Checked; set => Checked = value is bool b && b; }
        /// <summary>
        /// Only held: no tooltip appears on hover, unlike DevExpress.
        /// </summary>
        public string ToolTip { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
    }

    /// <summary>One RadioButton per item of Properties.Items, stacked top to bottom. EditValue is
    /// the Value of the selected item; SelectedIndexChanged fires whenever the index changes.</summary>
    public class RadioGroup : Control
    {
        private object editValue;
        private int selectedIndex = -1;
        private bool syncing;

        public RadioGroup()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Properties = new RepositoryItemRadioGroup();
            Properties.Appearance.Bind(this);
            Properties.Items.Changed += (s, e) => CreateButtons();
        }

        public RepositoryItemRadioGroup Properties { get; }
        public event EventHandler SelectedIndexChanged;

        public object EditValue { get => editValue; set { editValue = value; Sync(); } }

        public int SelectedIndex
        {
            get => selectedIndex;
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }

        private void CreateButtons()
        {
            Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var rb = new RadioButton { Text = Properties.Items[i].Description, BackColor = Color.Transparent };
                rb.CheckedChanged += (s, e) => { if (!syncing && rb.Checked) SelectedIndex = index; };
                Controls.Add(rb);
            }
            LayoutButtons();
            Sync();
        }

        private void LayoutButtons()
        {
            int n = Controls.Count;
            for (int i = 0; i < n; i++)
            {
                int top = ClientSize.Height * i / n;
                Controls[i].SetBounds(4, top, Math.Max(0, ClientSize.Width - 4), ClientSize.Height * (i + 1) / n - top);
            }
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutButtons(); }

        private void Sync()
        {
            int index = -1;
            for (int i = 0; i < Properties.Items.Count && index < 0; i++)
                if (Equals(Properties.Items[i].Value, editValue)) index = i;
            syncing = true;
            for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == index;
            syncing = false;
            if (index != selectedIndex)
            {
                selectedIndex = index;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>A ProgressBar whose Properties carry Maximum and Step; Position is its Value.</summary>
    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties = new RepositoryItemProgressBar(this); }
        public RepositoryItemProgressBar Properties { get; }
        public int Position { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl() { Style = ProgressBarStyle.Marquee; }
        public RepositoryItem Properties { get; } = new RepositoryItem();
        public object EditValue { get; set; }
    }

    /// <summary>A PictureBox whose EditValue is its image (an Image, or image file bytes).</summary>
    public class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Properties = new RepositoryItemPictureEdit(this);
            Properties.Appearance.Bind(this);
        }
        public RepositoryItemPictureEdit Properties { get; }

        public object EditValue
        {
            get => Image;
            set => Image = value is byte[] bytes ? Image.FromStream(new MemoryStream(bytes)) : value as Image;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Flat, UltraFlat }
    public enum ButtonPredefines { Combo, Glyph }
    public enum PictureSizeMode { Clip, Squeeze }

    public class EditorButtonImageOptions : ButtonImageOptions { }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        /// <summary>
        /// Only kind, caption, width, enabled, visible, image options and tooltip are kept. isLeft
        /// is ignored, so a left button still sits at the right edge, unlike DevExpress. The
        /// shortcut, appearances, tag, super tip and anchor are dropped too.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance,
            AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled,
            string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor)
        {
            Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible;
            ImageOptions = imageOptions; ToolTip = toolTip;
        }

        public ButtonPredefines Kind { get; }
        public string Caption { get; set; } = "";
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public EditorButtonImageOptions ImageOptions { get; set; }
        public string ToolTip { get; set; }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>A list that tells its editor when it changes.</summary>
    public class NotifyingCollection<T> : Collection<T>
    {
        internal event EventHandler Changed;
        public void AddRange(T[] items) { foreach (var i in items) Items.Add(i); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class EditorButtonCollection : NotifyingCollection<EditorButton> { }
    public class RadioGroupItemCollection : NotifyingCollection<RadioGroupItem> { }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor. BeginInit/EndInit bracket the designer's settings.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        internal event EventHandler Initialized;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() => Initialized?.Invoke(this, EventArgs.Empty);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly TextBox owner;
        internal RepositoryItemTextEdit(TextBox owner) { this.owner = owner; }
        public bool ReadOnly { get => owner.ReadOnly; set => owner.ReadOnly = value; }
        public char PasswordChar { get => owner.PasswordChar; set => owner.PasswordChar = value; }
        public bool UseSystemPasswordChar { get => owner.UseSystemPasswordChar; set => owner.UseSystemPasswordChar = value; }
        /// <summary>Text shown by DevExpress while empty; not shown here.</summary>
        public string NullText { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        internal RepositoryItemButtonEdit(TextBox owner) : base(owner) { }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        /// <summary>
        /// Only held: the inner buttons always use the default WinForms button look.
        /// </summary>
        public BorderStyles ButtonsStyle { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        internal RepositoryItemSpinEdit(TextBox owner) : base(owner) { }
    }

    public class RepositoryItemTimeEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemDateEdit : RepositoryItem
    {
        /// <summary>
        /// Never read by DateEdit: the DateTimePicker keeps its own drop-down button, whatever
        /// buttons are listed here.
        /// </summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        /// <summary>
        /// DateEdit reads only DisplayFormat. EditFormat and Mask are only held here, while
        /// DevExpress uses them while the date is edited.
        /// </summary>
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox owner;
        internal RepositoryItemCheckEdit(CheckBox owner) { this.owner = owner; }
        public string Caption { get => owner.Text; set => owner.Text = value; }
        /// <summary>
        /// Only held: the check box stays where CheckBox draws it by default, unlike DevExpress,
        /// which moves it.
        /// </summary>
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private readonly ProgressBar owner;
        internal RepositoryItemProgressBar(ProgressBar owner) { this.owner = owner; }
        public int Maximum { get => owner.Maximum; set => owner.Maximum = value; }
        public int Step { get => owner.Step; set => owner.Step = value; }
        /// <summary>DevExpress draws the position as a percentage or a number; a WinForms
        /// ProgressBar draws no text, so these are only held.</summary>
        public bool PercentView { get; set; }
        public bool ShowTitle { get; set; }
        public Utils.Drawing.TextOrientation TextOrientation { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private readonly PictureBox owner;
        private PictureSizeMode sizeMode;
        internal RepositoryItemPictureEdit(PictureBox owner) { this.owner = owner; }
        public bool AllowFocused { get; set; }
        /// <summary>
        /// Only held: right-clicking shows no menu, unlike DevExpress, which shows its picture menu
        /// when this is true. AllowFocused is likewise only held.
        /// </summary>
        public bool ShowMenu { get; set; }
        public PictureSizeMode SizeMode
        {
            get => sizeMode;
            // Squeeze maps to Zoom, which also enlarges small images. DevExpress Squeeze shows an
            // image that fits at its real size and only shrinks larger ones.
            set { sizeMode = value; owner.SizeMode = value == PictureSizeMode.Squeeze ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal; }
        }
    }
}

namespace DevExpress.XtraEditors.Behaviors
{
    /// <summary>Lets OpenFolderBehavior act on a ButtonEdit: the action runs when a button is pressed.</summary>
    public class OpenFolderBehaviorSourceForButtonEdit : IBehaviorSource
    {
        private ButtonEdit edit;
        private EventHandler handler;

        void IBehaviorSource.Attach(Control target, Action action)
        {
            edit = target as ButtonEdit;
            if (edit == null || action == null) return;
            handler = (s, e) => action();
            edit.ButtonPressed += handler;
        }

        void IBehaviorSource.Detach()
        {
            if (edit != null && handler != null) edit.ButtonPressed -= handler;
            edit = null; handler = null;
        }
    }

    /// <summary>Source of FilePathBehavior for a TextEdit (that behavior does nothing here).</summary>
    public class FilePathBehaviorSourceForTextEdit : IBehaviorSource
    {
        void IBehaviorSource.Attach(Control target, Action action) { }
        void IBehaviorSource.Detach() { }
    }
}
