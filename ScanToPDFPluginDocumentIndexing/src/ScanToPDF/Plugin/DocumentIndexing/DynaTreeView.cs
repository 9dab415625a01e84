/*
 * Turns XML text into a selectable tree of choices for an index field and exposes the selected
 * entry as its full path string. The constructor applies fixed display settings and then streams
 * the XML, creating one tree node per "node" element and nesting nodes by tracking the current
 * parent. Reads and writes of the value both go through the node's full path: writes search the
 * whole tree with a depth-first, case-insensitive path match. Most of the other interface members
 * are empty setters or return empty strings, because they have no meaning for a tree.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.DocumentIndexing
{
  internal class DynaTreeView : TreeView, IDynaControl
  {
    private const string XmlNodeTag = "node";
    private const string XmlNodeTextAtt = "text";
    private const string XmlNodeTagAtt = "tag";
    private const string XmlNodeImageIndexAtt = "imageindex";

      /// <summary>
      /// When fixedSize is false, the control is anchored to the left and right so it widens with
      /// its container. The same XML is passed to both loaders, but the settings loader ignores it.
      /// </summary>
      public DynaTreeView(bool fixedSize, string xmlInnerText) : base()
      {
        if (!fixedSize)
          Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        LoadTreeViewSettingsFromXML(xmlInnerText);
        LoadTreeViewChoicesFromXML(xmlInnerText);
      }

    /// <summary>
    /// Keeps the field definition in the control's Tag, so Tag must not be reused for anything
    /// else.
    /// </summary>
    public DynaField DynaField { get { return (DynaField)Tag; } set { Tag = value; } }

    public object[] ValueList { set { } }

    public string StringValue
    {
      // Returns an empty string when no node is selected.
      get { return base.SelectedNode == null ? "" : base.SelectedNode.FullPath; }
      set { SelectNodeByPath(value); }

    }

    public Object Value
    {
      get { return SelectedNode == null ? "" : SelectedNode.FullPath; }

      set
      {
        // Convert.ToString turns a null value into an empty string, so a null search runs without
        // throwing.
        string path = Convert.ToString(value);
        SelectNodeByPath(path);
      }
    }

    public CharacterCasing CharacterCasing { set { } }
    public Object OtherDataSource { set { } }
    public string DisplayValue { get { return ""; } set { } }
    public string DisplayMemberValue { get { return ""; } set { } }

    /// <summary>
    /// Returns the found node's index within its own parent's collection, not a position in the
    /// whole tree, or -1 when nothing matches; a failed search leaves the current selection
    /// unchanged.
    /// </summary>
    int SelectNodeByPath(string path)
    {
      TreeNode node = FindNode(path, null);
      if (node != null)
      {
        SelectedNode = node;
        return node.Index;
      }
      return -1;
    }

    /// <summary>
    /// Searches depth-first, starting at the root collection when treeNode is null. It compares
    /// FullPath, which joins node texts with the tree's PathSeparator (by default "\"). For
    /// example, "finance\invoices" matches a node "Invoices" under "Finance", because both sides
    /// are lowercased, and the first match in document order wins.
    /// </summary>
    TreeNode FindNode(string path, TreeNode treeNode)
    {
      TreeNodeCollection nodes = null;
      if (treeNode == null) 
        nodes = Nodes;
      else
        nodes = treeNode.Nodes;

      foreach (TreeNode tn in nodes)
      {
        if (tn.FullPath.ToLower() == path.ToLower())
          return tn;

        if (tn.FirstNode != null)
        {
          TreeNode n = FindNode(path, tn);
          if (n != null)
            return n;
        }
      }
      return null;
    }
      private void LoadFromXML(string xmlText)
      {
        try
        {
          System.Xml.XmlDocument doc = new XmlDocument();
          doc.XmlResolver = null;
          doc.LoadXml(xmlText);
          // Clear the TreeView each time the method is called.
          Nodes.Clear();
          Nodes.Add(new TreeNode(doc.DocumentElement.Name));
          TreeNode tNode = new TreeNode();
          tNode = Nodes[0];

          AddNode(doc.DocumentElement, tNode);
          ExpandAll();
        }
        catch (XmlException xmlEx)
        {
          MessageBox.Show(xmlEx.Message);
        }
        catch (System.Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
      }

      /// <summary>
      /// Copies the XML element structure into tree nodes one to one, so child index i in the tree
      /// matches XML child i. A leaf node's text is replaced by the trimmed outer XML of that XML
      /// node.
      /// </summary>
      private void AddNode(XmlNode inXmlNode, TreeNode inTreeNode)
      {
        if (inXmlNode.HasChildNodes)
        {
          XmlNode xNode;
          TreeNode tNode;
          XmlNodeList nodeList = inXmlNode.ChildNodes;
          for (int i = 0; i <= nodeList.Count - 1; i++)
          {
            xNode = inXmlNode.ChildNodes[i];
            inTreeNode.Nodes.Add(new TreeNode(xNode.Name));
            tNode = inTreeNode.Nodes[i];
            AddNode(xNode, tNode);
          }
        }
        else
        {
          inTreeNode.Text = inXmlNode.OuterXml.Trim();
        }
      }

      /// <summary>
      /// Fixed display options: labels can't be edited, and HideSelection false keeps the selected
      /// path highlighted after focus leaves the control.
      /// </summary>
      private void LoadTreeViewSettingsFromXML(string xmlText)
      {
        LabelEdit = false;
        Scrollable = true;
        ShowRootLines = true;
        ShowPlusMinus = true;
        HideSelection = false;
      }

      /// <summary>
      /// Streams the XML with parentNode as a cursor. For example, &lt;node text="A"&gt;&lt;node
      /// text="B"/&gt;&lt;/node&gt; gives a root A with child B. The empty B element never becomes
      /// the parent, and &lt;/node&gt; moves the cursor back up to A's parent. Elements with other
      /// names are skipped, but any text inside them is still added under the current parent.
      /// </summary>
      private void LoadTreeViewChoicesFromXML(string xmlText)
      {
        XmlTextReader textReader = null;

        try
        {
          // disable drawing
          BeginUpdate();

          textReader = new System.Xml.XmlTextReader(new System.IO.StringReader(xmlText));
          textReader.XmlResolver = null;

          TreeNode node = null;
          TreeNode parentNode = null;
          while (textReader.Read())        // next node
          {
            if (textReader.NodeType == XmlNodeType.Element)
            {
              // process the element nodes
              if (textReader.Name == XmlNodeTag)
              {
                // this is a node tag
                node = new TreeNode();

                // Now get the attributes to map to the properties
                // first check if we have an empty element as these will have attributes but no CLOSE tag  
                bool isEmptyElement = textReader.IsEmptyElement;
                // Attribute values are read before the node is attached. The empty-element flag
                // was captured first, because moving to an attribute changes what the reader
                // reports.
                int attributeCount = textReader.AttributeCount;
                if (attributeCount > 0)
                {
                  for (int i = 0; i < attributeCount; i++)
                  {
                    textReader.MoveToAttribute(i);
                    this.SetAttributeValue(node, textReader.Name, textReader.Value);
                  }
                }

                // Add this node to the tree
                if (parentNode != null)
                {
                  parentNode.Nodes.Add(node);
                }
                else
                {
                  this.Nodes.Add(node);
                }

                // Now, if this is not an empty element make this node the current node
                if (!isEmptyElement)
                {
                  parentNode = node;
                }
              }
            }
            else if (textReader.NodeType == XmlNodeType.EndElement)
            {
              if (textReader.Name == XmlNodeTag)
              {
                // this is an end node tag
                // make the parent node the previous one
                parentNode = parentNode.Parent;
              }
            }
            else if (textReader.NodeType == XmlNodeType.XmlDeclaration)
            {
              // just ignore it
            }
            else if (textReader.NodeType == XmlNodeType.None) // EOF            
            {
              // Leaving here still runs the finally block, so redrawing is turned back on.
              return;
            }
            else if (textReader.NodeType == XmlNodeType.Text)
            {
              // add them to the good node
              parentNode.Nodes.Add(textReader.Value);
            }
          }
        }
        finally
        {
          // enable redrawing
          this.EndUpdate();

          textReader.Close();
        }
      }

      /// <summary>
      /// Attribute names are matched without regard to case against text, imageindex and tag; any
      /// other attribute is ignored. Image indexes must parse as integers.
      /// </summary>
      private void SetAttributeValue(TreeNode node, string propertyName, string value)
      {
        propertyName = propertyName.ToLower();
        if (propertyName == XmlNodeTextAtt)
        {
          node.Text = value;
        }
        else if (propertyName == XmlNodeImageIndexAtt)
        {
          node.ImageIndex = int.Parse(value);
        }
        else if (propertyName == XmlNodeTagAtt)
        {
          node.Tag = value;
        }
      }

      bool IDynaControl.Focus()
    {
      return Focus();
    }

    int IDynaControl.Top 
  { 
    get { return Top; } 
    set { Top = (int) value; } }

  int IDynaControl.Height
    {
      get { return Height; }
      set { Height = value; }
    }
  }
}
