using CEActValidation.Settings.FieldFormatters;
using System;
using System.Collections.Generic;

namespace CEActValidation.Settings
{
    /// <summary>
    /// The field formatters of the project
    /// </summary>
    public static class FieldFormattersCollection
    {
        static readonly List<FieldFormatterBase> items = new List<FieldFormatterBase>();

        /// <summary>
        /// GetItem
        /// </summary>
        /// <param name="id"></param>
        /// <returns>null when no formatter has the id</returns>
        public static FieldFormatterBase GetItem(Guid id)
        {
            return items.Find(p => p.Id == id);
        }

        /// <summary>
        /// AddItemGlobal
        /// </summary>
        /// <param name="item"></param>
        /// <param name="newId">the item gets a new id first</param>
        public static void AddItemGlobal(FieldFormatterBase item, bool newId)
        {
            if (newId)
            {
                item.Id = Guid.NewGuid();
            }
            items.Add(item);
        }

        /// <summary>
        /// ReplaceItemGlobal, the item takes the place of the one with its id
        /// </summary>
        /// <param name="item"></param>
        public static void ReplaceItemGlobal(FieldFormatterBase item)
        {
            items.RemoveAll(p => p.Id == item.Id);
            items.Add(item);
        }
    }
}
