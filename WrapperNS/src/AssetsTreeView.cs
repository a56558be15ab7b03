/*
 * Extends the WinForms tree view to colour leaf nodes by how many packages in the shared Wrapper
 * model list their path, and to collect node paths, taken from each node's Name, by recursive
 * walks. HighLight and GetPathNodes both descend only through nodes that have children, and treat
 * childless nodes as leaves. The three path getters each reset one shared working list before the
 * walk and return it, so a walk must start from one of them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;


namespace WrapperNS
{
  public class AssetsTreeView : System.Windows.Forms.TreeView
  {
    #region Variables

    private System.ComponentModel.IContainer components;
    private ArrayList mWorkingList;

    #endregion

    #region Disposal

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Component Designer

    void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // AssetsTreeView
      // 
      this.Name = "AssetsTreeView";
      this.ResumeLayout(false);
    }
    #endregion

    #region Constructors

    public AssetsTreeView()
    {
      InitializeComponent();
    }

    #endregion

    public string Prefix { get; set; }

    #region Highlighting Assets that belong to a package, black if only in one, purple if more

    public void HighLight()
    {
      HighlightNodes(this.Nodes);
    }


    /// <summary>
    /// Only leaves are coloured. An empty Name gives DarkCyan; otherwise more than one owning
    /// package gives Purple, exactly one gives Black and none gives Gray. A KeyNotFoundException
    /// from either lookup, in the asset map or the package map, turns the node Red and prints its
    /// path.
    /// </summary>
    void HighlightNodes(TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        if (node.GetNodeCount(false) == 0)
        {
          string path = node.Name;
          try
          {
			if ( path.Length == 0 )
			{
				node.ForeColor = Color.DarkCyan;
				continue;
			}
            ArrayList pkgs = Wrapper.Instance.mModel.Assets[path];
            if (pkgs.Count > 1)
            {
              node.ForeColor = Color.Purple;
            }
            else if (pkgs.Count == 1)
            {
              node.ForeColor = Color.Black;
            }
            else if (pkgs.Count == 0)
            {
              node.ForeColor = Color.Gray;
            }
            // A protected owning package replaces the count colour with Blue and tags the node
            // "NO", except for nodes whose text is RouteProperties.xml.
            foreach (string pkg in pkgs)
            {
              Package package = Wrapper.Instance.mPackages[pkg];
              if (package.Protection == eProtection.eProtected)
              {
                if (node.Text != "RouteProperties.xml")
                {
				  node.ForeColor = Color.Blue;
                  node.Tag = "NO";
                }
              }
            }
          }
          catch (KeyNotFoundException)
          {
            node.ForeColor = Color.Red;
            Console.WriteLine(path);
          }
        }
        else
        {
          HighlightNodes(node.Nodes);
        }
      }
    }

    #endregion

    #region Operation to get leaves

    public ArrayList GetAllLeafPaths()
    {
      mWorkingList = new ArrayList();
		GetPathNodes(Nodes, false, true);
      return mWorkingList;
    }

    public ArrayList GetSelectedLeafPaths()
    {
      mWorkingList = new ArrayList();
      GetPathNodes(Nodes, true, true);
      return mWorkingList;
    }

    public ArrayList GetSelectedPaths()
    {
      mWorkingList = new ArrayList();
      GetPathNodes(Nodes, true, false);
      return mWorkingList;
    }

    //recursive function
    public void GetPathNodes(TreeNodeCollection nodes, bool ifChecked, bool leavesOnly)
    {
      // Unchecked branches are still descended into, so with ifChecked true a checked leaf under
      // an unchecked parent is still collected. With leavesOnly false, a branch's name is added
      // before the names of its children.
      foreach (TreeNode node in nodes)
      {
        if (node.GetNodeCount(false) == 0)
        {
          if (!ifChecked || node.Checked)
          {
            mWorkingList.Add(node.Name);
          }
        }
        else
        {
          if (!leavesOnly)
          {
            if (!ifChecked || node.Checked)
            {
              mWorkingList.Add(node.Name);
            }
          }
          GetPathNodes(node.Nodes, ifChecked, leavesOnly);
        }
      }

    }

    #endregion

  }


}//namespace
