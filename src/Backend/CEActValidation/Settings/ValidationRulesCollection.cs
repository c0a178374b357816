using CEActValidation.Settings.ValidationRules;
using System;
using System.Collections.Generic;

namespace CEActValidation.Settings
{
    /// <summary>
    /// The validation rules of the project
    /// </summary>
    public static class ValidationRulesCollection
    {
        static readonly List<ValidationRuleBase> items = new List<ValidationRuleBase>();

        /// <summary>
        /// GetItem
        /// </summary>
        /// <param name="id"></param>
        /// <returns>null when no rule has the id</returns>
        public static ValidationRuleBase GetItem(Guid id)
        {
            return items.Find(p => p.Id == id);
        }

        /// <summary>
        /// AddItemGlobal
        /// </summary>
        /// <param name="item"></param>
        /// <param name="newId">the item gets a new id first</param>
        public static void AddItemGlobal(ValidationRuleBase item, bool newId)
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
        public static void ReplaceItemGlobal(ValidationRuleBase item)
        {
            items.RemoveAll(p => p.Id == item.Id);
            items.Add(item);
        }
    }
}
