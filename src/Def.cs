/*
 * Keeps a fixed list of codes and finds an item's position by name or by reference; a miss yields
 * index 0, so FromName then returns the first item.
 */
using System.Windows.Forms;

namespace AlnoRio {
	class Def<T> where T : BaseCode {
		internal readonly T[] AllItems;
		internal Def(params T[] codes) { AllItems = codes; }
		internal T FromName(string name) { return AllItems[GetIndex(name)]; }
		internal int GetIndex(string name) {
			for (int i = 0; i < AllItems.Length; i++)
				if (name == AllItems[i].Name)
					return i;
			return 0;
		}
		internal int GetIndex(T item) {
			for (int i = 0; i < AllItems.Length; i++)
				if (item == AllItems[i])
					return i;
			return 0;
		}
	}
}
