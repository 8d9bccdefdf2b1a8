/*
 * Adds in-place sorting to BindingList so bound views can sort by a property. Only properties
 * whose type implements IComparable are sorted; for any other property the list, its sort state
 * and its events stay unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace InfinityDownloader {
	public class SortableBindingList<T> : BindingList<T> {
		private bool _isSorted;
		private PropertyDescriptor _sortProperty;
		private ListSortDirection _sortDirection;

		protected override bool SupportsSortingCore {
			get { return true; }
		}
		protected override bool IsSortedCore {
			get { return _isSorted; }
		}
		protected override PropertyDescriptor SortPropertyCore {
			get { return _sortProperty; }
		}
		protected override ListSortDirection SortDirectionCore {
			get { return _sortDirection; }
		}
		protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction) {
			List<T> items = this.Items as List<T>;

			if (property.PropertyType.GetInterface("IComparable") != null) {
				items.Sort(delegate(T x, T y) {
					// A null x is compared from y's side with the sign flipped, so nulls order as
					// IComparable places them against values; two nulls are equal.
					if (property.GetValue(x) != null)
						return ((IComparable)property.GetValue(x)).CompareTo(property.GetValue(y)) * (direction == ListSortDirection.Descending ? -1 : 1);
					else if (property.GetValue(y) != null)
						return ((IComparable)property.GetValue(y)).CompareTo(property.GetValue(x)) * (direction == ListSortDirection.Descending ? 1 : -1);
						else
							return 0;
				});
				_sortProperty = property;
				_sortDirection = direction;
				_isSorted = true;
				// A Reset event makes bound controls reread the whole list.
				OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
			}
		}
	}
}
