/*
 * Keeps a list of child views in step with a collection. SetSource moves the CollectionChanged
 * subscription to the new source and rebuilds. Reset clears the list and makes one view per item.
 * OnCollectionChanged applies simple adds and removes in place and calls Reset for anything else.
 * CreateView builds a view from the template, binds it to the item, and adds the optional tap
 * command and prepare hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.Core
{
    /// <summary>
    /// 模板列表的公共部分: ItemsSource 的每一项用 ItemTemplate 生成一个子视图 (BindingContext = 项),
    /// 跟随 INotifyCollectionChanged 增删; 可选地给子视图加点击, 点击时以该项执行 ItemClick
    /// </summary>
    internal class ItemsBinder
    {
        readonly IList<View> children;
        readonly Func<DataTemplate> template;
        readonly Func<ICommand> itemClick;
        readonly Action<View> prepare;
        IEnumerable source;

        public ItemsBinder(IList<View> children, Func<DataTemplate> template, Func<ICommand> itemClick = null, Action<View> prepare = null)
        {
            this.children = children;
            this.template = template;
            this.itemClick = itemClick;
            this.prepare = prepare;
        }

        public void SetSource(IEnumerable items)
        {
            // Unsubscribing from the old source first stops its later changes from editing these
            // children.
            if (source is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= OnCollectionChanged;
            source = items;
            if (source is INotifyCollectionChanged observable)
                observable.CollectionChanged += OnCollectionChanged;
            Reset();
        }

        public void Reset()
        {
            children.Clear();
            if (source == null)
                return;
            foreach (var item in source)
                children.Add(CreateView(item));
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The index checks catch a children list that no longer matches the source. For
            // example, an Add at index 5 when only 3 children exist goes to Reset instead.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0 && e.NewStartingIndex <= children.Count)
            {
                var index = e.NewStartingIndex;
                foreach (var item in e.NewItems)
                    children.Insert(index++, CreateView(item));
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0 && e.OldStartingIndex + e.OldItems.Count <= children.Count)
            {
                // Removing at the same index again and again deletes a block: removing 2 items
                // from index 1 takes out the original positions 1 and 2.
                for (var i = 0; i < e.OldItems.Count; i++)
                    children.RemoveAt(e.OldStartingIndex);
            }
            else
            {
                // Replace, Move, Reset and out-of-range events rebuild every view.
                Reset();
            }
        }

        View CreateView(object item)
        {
            var content = template()?.CreateContent();
            // A template may yield a ViewCell, as ListView templates do, so its View is used. A
            // null template or content that is not a View gives a Label showing item.ToString().
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view == null)
                view = new Label { Text = item?.ToString() };
            view.BindingContext = item;
            if (itemClick != null)
            {
                view.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(parameter =>
                    {
                        var command = itemClick();
                        if (command != null && command.CanExecute(parameter))
                            command.Execute(parameter);
                    }),
                    CommandParameter = item
                });
            }
            prepare?.Invoke(view);
            return view;
        }
    }
}
