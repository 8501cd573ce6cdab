// Stand-in for DevExpress.Utils (not served): appearance/format holders, enums, and the behavior
// manager with the open-folder behavior that MainView.Designer.cs attaches to buttonEdit_Path.
// Only what src/ uses, built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum ToolTipAnchor { Default, Object }
    public enum HorzAlignment { Default }
    public enum FormatType { None, DateTime }

    /// <summary>Colors and image of a control. Setting a color applies it to the bound control.</summary>
    public class AppearanceObject
    {
        private Color foreColor, backColor;
        internal event EventHandler Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Color ForeColor { get => foreColor; set { foreColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor { get => backColor; set { backColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Image Image { get; set; }

        internal void Bind(Control control) => Changed += (s, e) =>
        {
            if (!foreColor.IsEmpty) control.ForeColor = foreColor;
            if (!backColor.IsEmpty) control.BackColor = backColor;
        };
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class AppearanceOptions
    {
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum TextOrientation { Default, Horizontal }
}

namespace DevExpress.Utils.CommonDialogs
{
    public enum FolderBrowserStyle { Default }
}

namespace DevExpress.Utils.Behaviors
{
    /// <summary>Something a BehaviorManager attaches to a control.</summary>
    public abstract class Behavior
    {
        internal abstract void Attach(Control target);
        internal abstract void Detach();
    }

    /// <summary>How a behavior reaches one kind of editor (see DevExpress.XtraEditors.Behaviors).</summary>
    internal interface IBehaviorSource
    {
        /// <summary>Runs action when the editor's button is pressed (action may be null).</summary>
        void Attach(Control target, Action action);
        void Detach();
    }

    public class BehaviorManager : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, Behavior[]> attached = new Dictionary<Control, Behavior[]>();

        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { container?.Add(this); }

        /// <summary>Replaces the behaviors attached to target.</summary>
        public void SetBehaviors(Control target, Behavior[] behaviors)
        {
            if (attached.TryGetValue(target, out var old))
                foreach (var b in old) b.Detach();
            attached[target] = behaviors ?? new Behavior[0];
            foreach (var b in attached[target]) b.Attach(target);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var list in attached.Values)
                    foreach (var b in list) b.Detach();
                attached.Clear();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Behaviors.Common
{
    public enum FileIconSize { Small }
    public enum CompletionMode { NextValue }

    /// <summary>Pressing the editor's button opens a FolderBrowserDialog; the chosen folder becomes
    /// the editor's Text. Icons and path completion are not reproduced.</summary>
    public class OpenFolderBehavior : Behavior
    {
        private readonly Type sourceType;
        private IBehaviorSource source;

        private OpenFolderBehavior(Type sourceType) { this.sourceType = sourceType; }

        public static OpenFolderBehavior Create(Type behaviorSourceType, bool showIcon, FileIconSize iconSize,
            Image folderImage, Image invalidPathImage, CompletionMode completionMode,
            Func<string, bool> filter, CommonDialogs.FolderBrowserStyle style)
            => new OpenFolderBehavior(behaviorSourceType);

        internal override void Attach(Control target)
        {
            source = (IBehaviorSource)Activator.CreateInstance(sourceType);
            source.Attach(target, () => ChooseFolder(target));
        }

        internal override void Detach() { source?.Detach(); source = null; }

        private static void ChooseFolder(Control target)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (Directory.Exists(target.Text)) dialog.SelectedPath = target.Text;
                var owner = target.FindForm();
                var result = owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
                if (result == DialogResult.OK) target.Text = dialog.SelectedPath;
            }
        }
    }

    /// <summary>Path completion while typing; not reproduced (the typed path is used as typed).</summary>
    public class FilePathBehavior : Behavior
    {
        public static FilePathBehavior Create(Type behaviorSourceType, FileIconSize iconSize, Image fileImage,
            Image invalidPathImage, CompletionMode completionMode, Func<string, bool> filter)
            => new FilePathBehavior();

        internal override void Attach(Control target) { }
        internal override void Detach() { }
    }
}
