/*
 * Fills ObservableCollection instances that back list views: it copies sequences, searches them,
 * appends pages of ListItemBase items, shows blank placeholders and builds a grouped list with a
 * letter index. Every UpdateWith overload unwraps its response down to the IEnumerable overload,
 * which does the clearing and marks the first item. A list is usually filled with placeholders
 * first and then replaced by calling UpdateWith with clear set to true. The accelerator method
 * fills two collections, groups and index entries, which the caller keeps side by side.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using System.Linq;
using Xamarin.Forms.Internals;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Core.Mobile.Abstractions.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Default count of blank items shown while a list loads.
        /// </summary>
        const int placeholderItemsNumber = 10;
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> list)
        {
            // A null input gives null, not an empty collection, so callers must still check the
            // result.
            if (list != null)
            {
                var collection = new ObservableCollection<T>();
                foreach (var item in list)
                {
                    collection.Add(item);
                }
                return collection;
            }
            return null;
        }

        /// <summary>
        /// Index of the first item that matches, or -1.
        /// </summary>
        public static int FindIndex<T>(this ObservableCollection<T> collection, System.Predicate<T> match)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                if (match(collection[i]))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Clearing comes before the emptiness check, so a reload with clear set to true marks its
        /// first item again.
        /// </summary>
        public static void UpdateWith<T>(this ObservableCollection<T> collection, IEnumerable<T> list, bool clear = false) where T : ListItemBase
        {
            if (clear)
                collection.Clear();
            // Marks IsFirstItem only when the target is empty, so appending does not mark a second
            // first item.
            if (!collection.Any() && list.Any())
                list.ElementAt(0).IsFirstItem = true;
            // Each Add raises its own change notification, one per appended item.
            list.ForEach(item =>
            {
                collection.Add(item);
            });
        }

        public static void UpdateWith<T>(this ObservableCollection<T> collection, ApiResponse<IEnumerable<T>> response, bool clear = false) where T : ListItemBase
        {
            // The Result is passed on as it is, with no empty-list substitute like the paginated
            // overload below.
            collection.UpdateWith<T>(response.Result, clear);
        }

        public static void UpdateWith<T>(this ObservableCollection<T> collection, PaginatedResult<T> response, bool clear = false) where T : ListItemBase
        {
            collection.UpdateWith<T>(response.Items, clear);
        }

        public static void UpdateWith<T>(this ObservableCollection<T> collection, PaginatedApiResponse<T> response, bool clear = false) where T : ListItemBase
        {
            // A null Result becomes an empty page here, so a call with clear set to true and no
            // data just empties the list.
            var data = response.GetPaginatedResult();
            collection.UpdateWith<T>(data, clear);
        }

        /// <summary>
        /// Fills the list with blank items while data loads. Nothing happens unless clear is true.
        /// </summary>
        public static async Task CreatePlaceholderListAsync<T>(this ObservableCollection<T> collection, bool clear = false,
            int number = placeholderItemsNumber) where T : new()
        {
            // With number zero or less the list is only cleared, and the delay still runs.
            if (clear)
            {
                collection.Clear();
                for (int i = 0; i < number; i++)
                {
                    collection.Add(new T());
                }
                // This forces UI refresh.
                await Task.Delay(100);
            }
        }

        /// <summary>
        /// The index entries are rebuilt from the fixed letter list on every call, whatever the
        /// source holds.
        /// </summary>
        public static void CreateAcceleratorList<TInput, TOutput>(this ObservableCollection<ItemGroupBase<TInput>> collectionGroup,
            List<ItemGroupBase<TInput>> listGroupSource, ObservableCollection<TOutput> collectionAccelerator, bool clear = false)
            where TInput : ListItemBase where TOutput : ItemAcceleratorBase, new()
        {
            // Without clear, both collections are appended to; a second call adds 26 more index
            // entries whose Ids start again at 0.
            if (clear)
            {
                collectionGroup.Clear();
                collectionAccelerator.Clear();
            }

            // Distinct group names, used only to decide which letters are marked full.
            var tempAccelerator = listGroupSource.Select(it => it.GroupName).Distinct().OrderBy(or => or);

            // Letters are plain strings, so they match group names exactly and with case: a group
            // named "a" does not mark "A" full.
            var letters = new System.Collections.Generic.List<string>();
            // The fixed index has 26 entries, with "#" first and "X" not included; a group named
            // "X" gets no entry.
            letters.Add("#");
            letters.Add("A");
            letters.Add("B");
            letters.Add("C");
            letters.Add("D");
            letters.Add("E");
            letters.Add("F");
            letters.Add("G");
            letters.Add("H");
            letters.Add("I");
            letters.Add("J");
            letters.Add("K");
            letters.Add("L");
            letters.Add("M");
            letters.Add("N");
            letters.Add("O");
            letters.Add("P");
            letters.Add("Q");
            letters.Add("R");
            letters.Add("S");
            letters.Add("T");
            letters.Add("U");
            letters.Add("V");
            letters.Add("W");
            letters.Add("Y");
            letters.Add("Z");

            // Ids follow list order, so "#" is 0 and "A" is 1.
            int position = 0;
            letters.ForEach(it => {
                // The index entries are shared by the lambda, which runs once per letter, so the
                // last entry, "Z", gets Id 25; the name query is evaluated again for each IsFull
                // check.
                collectionAccelerator.Add(new TOutput
                {
                    Id = position++,
                    Description = it,
                    IsFull = tempAccelerator.Contains(it)
                });
            });

            // Groups are added in source order, not sorted.
            listGroupSource.ForEach(it =>
            {
                // Groups whose name is not in the letter list are still added, but no index entry
                // points to them.
                collectionGroup.Add(it);
            });
        }
    }
}
