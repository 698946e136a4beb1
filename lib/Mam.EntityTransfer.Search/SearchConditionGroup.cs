using System;
using System.Collections.Generic;
using Mam.Entity;

namespace Mam.EntityTransfer.Search
{
    /// <summary>
    /// The conditions of one search: text in the name, and the states allowed (none: any).
    /// </summary>
    [Serializable]
    public class SearchConditionGroup
    {
        public string Name { get; set; }

        public List<MaterialState> States { get; set; } = new List<MaterialState>();
    }
}
