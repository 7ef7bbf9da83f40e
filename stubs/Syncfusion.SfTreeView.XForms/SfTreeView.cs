// Stand-in for Syncfusion.SfTreeView.XForms (a licensed control suite, not to be used here): a tree
// that makes its nodes from the items and their child collections (ChildPropertyName), and one view
// per shown node from its ItemTemplate or selector, indented by level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Syncfusion.TreeView.Engine;
using Xamarin.Forms;

namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// Turns ItemsSource into nodes, reading children by reflection through ChildPropertyName, and
    /// lays the shown nodes out as one flat stack of ItemTemplate views indented by Level times
    /// Indentation. The whole stack is rebuilt whenever the items, the template or an observed
    /// collection change. Nodes can't be tapped open or closed.
    /// </summary>
    public class TreeViewNode
    {
        public object Content { get; set; }
        public int Level { get; set; }
        public List<TreeViewNode> ChildNodes { get; } = new List<TreeViewNode>();
    }
}

namespace Syncfusion.XForms.TreeView
{
    public enum AutoExpandMode { None, RootNodesExpanded, AllNodesExpanded }

    public enum NodeSizeMode { Fixed, Dynamic }

    public enum SelectionMode { None, Single, SingleDeselect, Multiple, Extended }

    public class QueryNodeSizeEventArgs : EventArgs
    {
        public TreeViewNode Node { get; set; }
        public double Height { get; set; }
        public bool Handled { get; set; }

        /// <summary>The height the node's view asks for.</summary>
        public double GetActualNodeHeight() => Height;
    }

    public class SfTreeView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfTreeView), null, propertyChanged: (b, o, n) => ((SfTreeView)b).OnItemsSourceChanged(o, n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfTreeView), null, propertyChanged: (b, o, n) => ((SfTreeView)b).RefreshView(true));

        private readonly StackLayout nodes = new StackLayout();

        public SfTreeView()
        {
            Content = nodes;
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public string ChildPropertyName { get; set; }
        public AutoExpandMode AutoExpandMode { get; set; }
        public NodeSizeMode NodeSizeMode { get; set; }
        /// <summary>
        /// SelectionMode, NodeSizeMode and ExpanderWidth are only stored here and do nothing,
        /// unlike Syncfusion.
        /// </summary>
        public SelectionMode SelectionMode { get; set; }
        public double ExpanderWidth { get; set; }
        public double Indentation { get; set; } = 40;

        public event EventHandler<QueryNodeSizeEventArgs> QueryNodeSize;

        /// <summary>Makes the nodes and their views again from the items.</summary>
        public void RefreshView(bool reset = false)
        {
            nodes.Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }
            foreach (var item in ItemsSource)
            {
                Show(MakeNode(item, 0));
            }
        }

        private TreeViewNode MakeNode(object item, int level)
        {
            var node = new TreeViewNode { Content = item, Level = level };
            var children = string.IsNullOrEmpty(ChildPropertyName) ? null : item?.GetType().GetRuntimeProperty(ChildPropertyName)?.GetValue(item) as IEnumerable;
            foreach (var child in children?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                node.ChildNodes.Add(MakeNode(child, level + 1));
            }
            return node;
        }

        private void Show(TreeViewNode node)
        {
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(node, this) : ItemTemplate;
            if (template?.CreateContent() is View view)
            {
                view.BindingContext = node.Content;
                view.Margin = new Thickness(node.Level * Indentation, 0, 0, 0);
                // GetActualNodeHeight returns this Height, which is -1 unless a handler sets it,
                // where Syncfusion measures the node's view.
                var args = new QueryNodeSizeEventArgs { Node = node, Height = -1 };
                QueryNodeSize?.Invoke(this, args);
                if (args.Handled && args.Height > 0)
                {
                    view.HeightRequest = args.Height;
                }
                nodes.Children.Add(view);
            }
            var expanded = AutoExpandMode == AutoExpandMode.AllNodesExpanded || (AutoExpandMode == AutoExpandMode.RootNodesExpanded && node.Level == 0);
            if (expanded)
            {
                node.ChildNodes.ForEach(Show);
            }
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += OnCollectionChanged;
            }
            RefreshView(true);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => RefreshView(true);
    }
}
