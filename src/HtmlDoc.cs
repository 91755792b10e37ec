using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace Obsalin
{
    /// <summary>A page read with XPath.</summary>
    public class HtmlDoc
    {
        private HtmlDocument document = new HtmlDocument();

        public void DeleteAll()
        {
            document = new HtmlDocument();
        }

        public void LoadHtml(string html)
        {
            document.LoadHtml(html);
        }

        public Node GetDocumentNode()
        {
            return new Node(document.DocumentNode);
        }

        public Node GetNodeByProperty(string name, string value)
        {
            return GetDocumentNode().GetNode($"/*[@{name}='{value}']");
        }
    }

    /// <summary>An element of an HtmlDoc; a path such as /div[@class='x']/h5 is looked up below it, and a path
    /// that finds nothing gives an empty element, which has no attributes, no HTML and nothing below it.</summary>
    public class Node
    {
        private static readonly HtmlNode NotFound = new HtmlDocument().CreateElement("none");
        private readonly HtmlNode node;

        public Node(HtmlNode node)
        {
            this.node = node;
        }

        public NodeList GetNodes()
        {
            return new NodeList(node.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element));
        }

        public NodeList GetNodes(string path)
        {
            return new NodeList(node.SelectNodes("./" + path) ?? Enumerable.Empty<HtmlNode>());
        }

        public Node GetNode(string path)
        {
            return new Node(node.SelectSingleNode("./" + path) ?? NotFound);
        }

        public string GetAttributes(string name, string defaultValue = "")
        {
            return node.GetAttributeValue(name, defaultValue);
        }

        public string GetHtml()
        {
            return node.InnerHtml;
        }
    }

    public class NodeList : List<Node>
    {
        public NodeList(IEnumerable<HtmlNode> nodes) : base(nodes.Select(n => new Node(n)))
        {
        }

        public int Length => Count;

        public Node Item(int index)
        {
            return this[index];
        }
    }
}
