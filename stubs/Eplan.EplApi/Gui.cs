// Stand-in of the EPLAN API (Eplan.EplApi.Gui), which ships with EPLAN only: the main menu and toolbars, as lists.
using System.Collections.Generic;

namespace Eplan.EplApi.Gui
{
    public class Menu
    {
        public class Item
        {
            public uint Id;
            public uint ParentId;
            public string Name;
            public string Action;
            public string StatusText;
            public bool SeparatorBefore;
        }

        public static readonly List<Item> Items = new List<Item>();

        /// <summary>
        /// insertBeforeMenu, actionDescription and insertFlag are ignored, and the item is appended
        /// with the next running id. EPLAN places the new main menu before insertBeforeMenu.
        /// </summary>
        public uint AddMainMenu(string name, string insertBeforeMenu, string actionName, string actionDescription, string statusText, int insertFlag)
        {
            return Add(new Item { Name = name, Action = actionName, StatusText = statusText });
        }

        public uint AddMenuItem(string name, string actionName, string statusText, uint parentId, int insertFlag, bool separatorBefore, bool separatorAfter)
        {
            return Add(new Item { Name = name, Action = actionName, StatusText = statusText, ParentId = parentId, SeparatorBefore = separatorBefore });
        }

        private static uint Add(Item item)
        {
            lock (Items)
            {
                item.Id = (uint)Items.Count + 1;
                Items.Add(item);
            }
            return item.Id;
        }
    }

    public class Toolbar
    {
        public static readonly Dictionary<string, List<string>> Bars = new Dictionary<string, List<string>>();

        public bool ExistsToolbar(string name) => Bars.ContainsKey(name);

        public void CreateCustomToolbar(string name, Position position, int row, int offset, bool hidden) => Bars[name] = new List<string>();

        public void AddButton(string toolbarName, int index, string actionName, string iconPath, string tooltip) => Bars[toolbarName].Insert(index, actionName);

        public enum Position
        {
            Top,
            Bottom,
            Left,
            Right,
        }
    }
}
