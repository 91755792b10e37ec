/*
 * Shared helpers for the tool's forms: a list of the forms that take translated texts, a debug
 * writer that sends a message to Trace under a category, a layout extension that sizes a control
 * and adds it to its parent, and a walk over every node of a tree. Account, Lead and LeadTarget
 * have no members, and Log holds one entry of a tool's log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        /// <summary>
        /// The form's constructor adds itself here before it translates its texts.
        /// </summary>
        public static List<Form> TranslateForms { get; } = new List<Form>();

        public static void Debug(string message, string category = "Debug")
        {
            Trace.WriteLine(message, category);
        }
    }

    public class Account
    {
    }

    public class Lead
    {
    }

    public class LeadTarget
    {
    }

    public class Log
    {
        public DateTime Time { get; set; }
        public string Tool { get; set; }
        public string Category { get; set; }
        public string Message { get; set; }
    }

    public static class Layout
    {
        /// <summary>Puts the control on the parent at the given place; the designers lay out their forms with it.</summary>
        public static T Place<T>(this Control parent, T control, int x, int y, int width, int height = 23) where T : Control
        {
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
            return control;
        }
    }

    public static class TreeviewHelper
    {
        public static IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                // Each node is yielded before its children, so the walk is depth-first in
                // pre-order: for A with children B and C, where B has child D, it gives A, B, D,
                // C.
                foreach (TreeNode child in Descendants(node.Nodes)) yield return child;
            }
        }
    }
}
