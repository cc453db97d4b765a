/*
 * Stand-in for the shell's folder browser (LANNOLOR.Amelia.SharedComponents.FolderBrowserDialogEx):
 * a plain dialog with a folder tree and an edit box for the path. A choice is taken only when a handler of
 * Validating sets ValidationResult; otherwise the dialog says so and stays open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LANNOLOR.Amelia.SharedComponents
{
    /// <summary>Lets the user choose a folder that the Validating handlers accept.</summary>
    public class FolderBrowserDialogEx
    {
        /// <summary>The text above the folder tree.</summary>
        public string Description { get; set; }

        /// <summary>Shows a button that makes a folder in the selected one.</summary>
        public bool ShowNewFolderButton { get; set; }

        /// <summary>Shows a box where the path can be typed.</summary>
        public bool ShowEditBox { get; set; }

        /// <summary>The look of the dialog; this stand-in has one look only.</summary>
        public bool NewStyle { get; set; }

        /// <summary>Lists files in the tree as well as folders.</summary>
        public bool ShowBothFilesAndFolders { get; set; }

        /// <summary>The edit box shows the full path instead of the folder name.</summary>
        public bool ShowFullPathInEditBox { get; set; }

        /// <summary>The folder shown first, and the folder chosen after OK.</summary>
        public string SelectedPath { get; set; }

        /// <summary>Raised when the user confirms a folder; a handler sets ValidationResult to accept it.</summary>
        public event EventHandler<DirectoryArgs> Validating;

        public DialogResult ShowDialog()
        {
            using (var form = new FolderBrowserForm(this))
            {
                return form.ShowDialog();
            }
        }

        internal bool Validate(string path)
        {
            var args = new DirectoryArgs(path);
            EventHandler<DirectoryArgs> handler = Validating;
            if (handler != null)
                handler(this, args);
            return args.ValidationResult;
        }

        /// <summary>The folder to validate, and whether it is accepted (false unless a handler says so).</summary>
        public class DirectoryArgs : EventArgs
        {
            public DirectoryArgs(string selectedDirectory)
            {
                SelectedDirectory = selectedDirectory;
            }

            public string SelectedDirectory { get; private set; }

            public bool ValidationResult { get; set; }
        }
    }

    internal class FolderBrowserForm : Form
    {
        private readonly FolderBrowserDialogEx _dialog;
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, LabelEdit = true };
        private readonly TextBox _editBox = new TextBox { Dock = DockStyle.Top };
        private readonly Label _message = new Label { Dock = DockStyle.Top, ForeColor = System.Drawing.Color.Red, Height = 20 };
        private TreeNode _newFolderNode;

        public FolderBrowserForm(FolderBrowserDialogEx dialog)
        {
            _dialog = dialog;
            var newFolderButton = new Button { Text = "&New folder", AutoSize = true, Visible = dialog.ShowNewFolderButton };
            newFolderButton.Click += (s, e) => _NewFolder();
            FlowLayoutPanel buttons = DialogFrame.Setup(this, "Browse for folder", new System.Drawing.Size(420, 480), _Accept, newFolderButton);
            _editBox.Visible = dialog.ShowEditBox;

            Controls.Add(_tree);
            Controls.Add(_message);
            Controls.Add(_editBox);
            Controls.Add(buttons);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = dialog.Description, Height = 36 });

            foreach (string root in Directory.GetLogicalDrives())
                _tree.Nodes.Add(_CreateNode(root, root, true));
            _tree.BeforeExpand += (s, e) => _FillChildren(e.Node);
            _tree.AfterSelect += (s, e) => _editBox.Text = _dialog.ShowFullPathInEditBox ? _NodePath(e.Node) : e.Node.Text;
            _tree.BeforeLabelEdit += (s, e) => e.CancelEdit = e.Node != _newFolderNode;
            _tree.AfterLabelEdit += _RenameNewFolder;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _SelectPath(_dialog.SelectedPath);
            ActiveControl = _dialog.ShowEditBox ? (Control)_editBox : _tree;
        }

        private static TreeNode _CreateNode(string text, string path, bool isFolder)
        {
            var node = new TreeNode(text) { Tag = path };
            if (isFolder)
                node.Nodes.Add(new TreeNode());   // placeholder until the node is expanded
            return node;
        }

        private static string _NodePath(TreeNode node)
        {
            return node == null ? null : (string)node.Tag;
        }

        private void _FillChildren(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
                return;
            node.Nodes.Clear();
            string path = _NodePath(node);
            try
            {
                foreach (string folder in Directory.GetDirectories(path).OrderBy(p => p, StringComparer.OrdinalIgnoreCase))
                    node.Nodes.Add(_CreateNode(Path.GetFileName(folder), folder, true));
                if (_dialog.ShowBothFilesAndFolders)
                {
                    foreach (string file in Directory.GetFiles(path).OrderBy(p => p, StringComparer.OrdinalIgnoreCase))
                        node.Nodes.Add(_CreateNode(Path.GetFileName(file), file, false));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // an unreadable folder shows no children
            }
        }

        private void _SelectPath(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return;
            path = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            TreeNodeCollection nodes = _tree.Nodes;
            TreeNode found = null;
            while (true)
            {
                TreeNode next = nodes.Cast<TreeNode>().FirstOrDefault(
                    n => path.StartsWith(_NodePath(n).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal));
                if (next == null)
                    break;
                found = next;
                _FillChildren(next);
                next.Expand();
                nodes = next.Nodes;
            }
            if (found != null)
            {
                _tree.SelectedNode = found;
                found.EnsureVisible();
            }
        }

        // The typed path when there is an edit box (a name is taken beside the selected folder), else the selected folder.
        private string _ChosenPath()
        {
            string selected = _NodePath(_tree.SelectedNode);
            string typed = _editBox.Text.Trim();
            if (!_dialog.ShowEditBox || typed.Length == 0)
                return selected;
            if (Path.IsPathRooted(typed) || selected == null)
                return Path.GetFullPath(typed);
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(selected) ?? selected, typed));
        }

        private void _Accept()
        {
            string path = _ChosenPath();
            if (string.IsNullOrEmpty(path))
                return;
            if (_dialog.Validate(path))
            {
                _dialog.SelectedPath = path;
                DialogResult = DialogResult.OK;
            }
            else
            {
                _message.Text = string.Format("'{0}' can not be chosen here.", path);
                (_dialog.ShowEditBox ? (Control)_editBox : _tree).Focus();
            }
        }

        private void _NewFolder()
        {
            TreeNode parent = _tree.SelectedNode;
            string parentPath = _NodePath(parent);
            if (parentPath == null || !Directory.Exists(parentPath))
                return;
            string name = "New folder";
            for (int i = 2; Directory.Exists(Path.Combine(parentPath, name)); i++)
                name = string.Format("New folder ({0})", i);
            try
            {
                string path = Directory.CreateDirectory(Path.Combine(parentPath, name)).FullName;
                _FillChildren(parent);
                parent.Expand();
                _newFolderNode = parent.Nodes.Cast<TreeNode>().FirstOrDefault(n => _NodePath(n) == path);
                if (_newFolderNode == null)
                {
                    _newFolderNode = _CreateNode(name, path, true);
                    parent.Nodes.Add(_newFolderNode);
                }
                _tree.SelectedNode = _newFolderNode;
                _newFolderNode.BeginEdit();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                _message.Text = ex.Message;
            }
        }

        private void _RenameNewFolder(object sender, NodeLabelEditEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Label) || e.Label == e.Node.Text)
                return;
            string oldPath = _NodePath(e.Node);
            string newPath = Path.Combine(Path.GetDirectoryName(oldPath), e.Label);
            try
            {
                Directory.Move(oldPath, newPath);
                e.Node.Tag = newPath;
                _editBox.Text = _dialog.ShowFullPathInEditBox ? newPath : e.Label;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                e.CancelEdit = true;
                _message.Text = ex.Message;
            }
        }
    }
}
