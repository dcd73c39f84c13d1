/*
 * A user control that shows a PST store as a tree of check boxes and keeps a table of the checked
 * folder nodes. The caller constructs it with an open Redemption session, the PST store and its
 * file path, then calls PopulateTree. PopulateTree walks the store's folders recursively and adds
 * one node per folder. Checking or unchecking a node raises AfterCheck, which updates the table
 * and pushes the same state down to the node's children. Errors while building the tree are logged
 * and skipped, while errors in check handling are logged and rethrown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Redemption;
using log4net;
using log4net.Config;

namespace QUARENOR.SplitPST
{
    public class SelectFolders : UserControl
    {
        private System.ComponentModel.IContainer components;
        public TreeView tvwPSTFile;
        public ImageList imlTreeIcons;

        public static ILog m_objLogFile = log4net.LogManager.GetLogger(""); 
        private ArrayList m_folderList;
        /// <summary>
        /// The PST file size in megabytes, used only in the root node's label.
        /// </summary>
        private double m_pstSize;
        /// <summary>
        /// When true, the next AfterCheck event is ignored and the flag is cleared, so one check
        /// change is not propagated.
        /// </summary>
        private bool m_bIsRootUnchecked;
        /// <summary>
        /// The number of top-level folders, used as the denominator of the progress percentage.
        /// </summary>
        private int m_totalFolderCount;
        /// <summary>
        /// Static, so every instance of this control shares one running count of the top-level
        /// folders added.
        /// </summary>
        private static int m_counter = 0;
        /// <summary>
        /// The whole-number progress percentage, computed from m_counter as top-level folders are
        /// added.
        /// </summary>
        private int m_percent;
        /// <summary>
        /// Keys are the checked nodes, and values their display text such as "Inbox [12]", so
        /// nodes whose text is equal keep one entry each.
        /// </summary>
        public Hashtable m_FolderPathHashTable;
        
        private RDOSession m_objRDOSession;
        private RDOPstStore m_objSourceStore;
        private RDOFolder m_objSourceRootFolder;

        private string m_pstFile;
        /// <summary>
        /// The regular weight that empty folders show in, one for the whole tree.
        /// </summary>
        private Font m_regularFont;

        
        /// <summary>
        /// Stores the session and store, then takes the store's IPM root as the folder to walk.
        /// InitializeComponent must run before m_regularFont is built, because the font copies
        /// tvwPSTFile.Font, which does not exist before then.
        /// </summary>
        public SelectFolders(RDOSession objRDOSession, RDOPstStore objSourceStore, string pstFile)
        {
            m_folderList = new ArrayList();
            m_FolderPathHashTable = new Hashtable();

            m_objRDOSession = objRDOSession;
            m_objSourceStore = objSourceStore;
            m_objSourceRootFolder = m_objSourceStore.IPMRootFolder;
            m_pstFile = pstFile;

            XmlConfigurator.Configure();
            InitializeComponent();
            m_regularFont = new Font(tvwPSTFile.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Builds a root node and fills it from the store's IPM root. The label takes the file
        /// length in bytes divided by 1048576. For example, 5242880 bytes with 3 top-level folders
        /// gives "Name [5.00 MB,Folders:3]". Any exception is logged and not rethrown, so the tree
        /// may be left partly built.
        /// </summary>
        public void PopulateTree()
        {
            try
            {
                Application.DoEvents();
                // The root label uses the name of the session's default store, not a name read
                // from the PST store being shown.
                string rootFolderName = m_objRDOSession.Stores.DefaultStore.Name;
                m_totalFolderCount = m_objSourceRootFolder.Folders.Count;
                FileInfo fileInfo = new FileInfo(m_pstFile);
                m_pstSize = (double)fileInfo.Length;
                m_pstSize /= 1048576;

                TreeNode rootNode = new TreeNode(rootFolderName + " [" + m_pstSize.ToString("#0.00") + " MB,Folders:" + m_objSourceRootFolder.Folders.Count + "]");
                rootNode.ImageIndex = 0;
                rootNode.SelectedImageIndex = 0;
                tvwPSTFile.Nodes.Add(rootNode);
                Application.DoEvents();

                creatingPSTTreeView(m_objSourceStore.IPMRootFolder, rootNode, false);

                rootNode.Expand();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("Reciever class populateTree() : " + ex.Message);
            }

        }

        /// <summary>
        /// Adds a node labelled "Name [item count]" for each subfolder of startFolder, then
        /// recurses into any folder that has subfolders. isChild is false only at the top level, so
        /// only top-level folders move the progress count.
        /// </summary>
        private void creatingPSTTreeView(RDOFolder startFolder, TreeNode rootNode, bool isChild)
        {
            try
            {
                Application.DoEvents();
                foreach (RDOFolder folder in startFolder.Folders)
                {
                    // A folder that cannot be read is logged and left out, and its siblings
                    // still follow.
                    try
                    {
                        if (!isChild)
                        {

                            m_counter++;

                            // Casting to float avoids integer division. For example, 3 of 12
                            // folders gives 3/12*100 = 25. With zero top-level folders the loop
                            // never runs, so there is no division by zero.
                            float f = (float)m_counter / m_totalFolderCount * 100;
                            m_percent = (int)f;
                        }
                        TreeNode node = new TreeNode(folder.Name + " [" + folder.Items.Count + "]");

                        if (folder.Items.Count == 0)
                        {
                            // The tree font is bold, so folders that hold mail stand out and empty
                            // folders appear in regular weight.
                            node.NodeFont = m_regularFont;
                        }

                        Application.DoEvents();                    
                        node.ImageIndex = 1;
                        node.SelectedImageIndex = 1;

                        rootNode.Nodes.Add(node);

                        if (folder.Folders.Count > 0)
                        {
                            Application.DoEvents();
                            creatingPSTTreeView(folder, node, true);
                        }

                        Application.DoEvents();
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Error("Reciever class creatingPSTTreeView() : " + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error("Reciever class creatingPSTTreeView() : " + e.Message);
            }

        }

        /// <summary>
        /// Mirrors one node's check state in m_FolderPathHashTable. Hashtable.Add throws on a
        /// duplicate key, so the Contains checks make repeated calls for the same node harmless.
        /// </summary>
        private void addToHashTable(TreeNode node)
        {
            try
            {
                Application.DoEvents();
                if (node.Checked)
                {
                    if (!m_FolderPathHashTable.Contains(node))
                    {
                        m_FolderPathHashTable.Add(node, node.Text.ToString());
                    }
                }
                else
                {
                    Application.DoEvents();
                    if (m_FolderPathHashTable.Contains(node))
                    {
                        m_FolderPathHashTable.Remove(node);
                    }
                }
            }
            catch (Exception err)
            {
                m_objLogFile.Error(DateTime.Now.ToString() + "FolderTreeView    ->  addToHashTable    ->  " + err.StackTrace + System.Environment.NewLine + err.Message);
                throw err;
            }

        }

        /// <summary>
        /// Records treeNode, then gives each direct child the same check state. Changing a child's
        /// Checked raises AfterCheck for that child, which repeats this for the child's own
        /// children, so the state reaches every level below.
        /// </summary>
        private void includeSubFolder(TreeNode treeNode)
        {
            try
            {
                Application.DoEvents();

                addToHashTable(treeNode);
                tvwPSTFile.BeginUpdate();

                if (treeNode.Checked)
                {
                    Application.DoEvents();
                    foreach (TreeNode node in treeNode.Nodes)
                    {
                        node.Checked = true;
                        addToHashTable(node);
                    }
                }
                else
                {
                    Application.DoEvents();
                    foreach (TreeNode node in treeNode.Nodes)
                    {
                        node.Checked = false;
                        addToHashTable(node);
                    }
                }

                tvwPSTFile.EndUpdate();

            }
            catch (Exception err)
            {
                m_objLogFile.Error(DateTime.Now.ToString() + "FolderTreeView    ->  includeSubFolder    ->  " + err.StackTrace + System.Environment.NewLine + err.Message);
                throw err;
            }
        }

        /// <summary>
        /// Propagates the change to the children when the node has any descendants. Otherwise it
        /// only records the node.
        /// </summary>
        private void tvwPSTFile_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                Application.DoEvents(); 

                if (m_bIsRootUnchecked)
                {
                    m_bIsRootUnchecked = false;
                    return;
                }

                TreeNode selectedNode = e.Node;
                if (selectedNode.GetNodeCount(true) > 0)
                {
                    includeSubFolder(selectedNode);
                }
                else
                {
                    addToHashTable(selectedNode);
                }

            }
            catch (Exception err)
            {
                m_objLogFile.Error(DateTime.Now.ToString() + "FolderTreeView    ->  selectFolderTreeView_AfterCheck    ->  " + err.StackTrace + System.Environment.NewLine + err.Message);
                throw err;
            }
        }

        /// <summary>
        /// Disposes m_regularFont only on explicit disposal. The constructor always creates it, so
        /// it is never null here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
            {
                m_regularFont.Dispose();
            }
        }

        /// <summary>
        /// Builds the check-box tree with a bold Verdana font and the icon list. Root nodes use
        /// image 0 and folder nodes use image 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFolders));
            this.tvwPSTFile = new System.Windows.Forms.TreeView();
            this.imlTreeIcons = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            this.tvwPSTFile.BackColor = System.Drawing.SystemColors.Window;
            this.tvwPSTFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvwPSTFile.CheckBoxes = true;
            this.tvwPSTFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwPSTFile.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvwPSTFile.ImageIndex = 0;
            this.tvwPSTFile.ImageList = this.imlTreeIcons;
            this.tvwPSTFile.Indent = 19;
            this.tvwPSTFile.ItemHeight = 20;
            this.tvwPSTFile.Location = new System.Drawing.Point(0, 0);
            this.tvwPSTFile.Margin = new System.Windows.Forms.Padding(0);
            this.tvwPSTFile.Name = "tvwPSTFile";
            this.tvwPSTFile.SelectedImageIndex = 1;
            this.tvwPSTFile.Size = new System.Drawing.Size(377, 241);
            this.tvwPSTFile.TabIndex = 14;
            this.tvwPSTFile.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwPSTFile_AfterCheck);
            
            this.imlTreeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTreeIcons.ImageStream")));
            this.imlTreeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTreeIcons.Images.SetKeyName(0, "pst-split.ico");
            this.imlTreeIcons.Images.SetKeyName(1, "Copy of Load.ico");
            this.imlTreeIcons.Images.SetKeyName(2, "XP Folder Open.ico");
            this.imlTreeIcons.Images.SetKeyName(3, "Root.gif");
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvwPSTFile);
            this.Name = "SelectFolders";
            this.Size = new System.Drawing.Size(377, 241);
            this.ResumeLayout(false);
        }
      
    }
}
