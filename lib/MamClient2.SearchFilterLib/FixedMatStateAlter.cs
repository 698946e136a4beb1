using System;
using Mam.Entity;
using Mam.EntityTransfer.Search;
using MamClient2.Infrastructure.Interface;

namespace MamClient2.SearchFilterLib
{
    /// <summary>
    /// Restricts a search to fixed material states.
    /// </summary>
    public class FixedMatStateAlter : ISearchConditionGroupAlter
    {
        MaterialState[] _states;
        bool _overwrite;

        /// <summary>
        /// With overwrite the group's states become these; without, the group keeps those of its
        /// states that are among these, or takes these when it named none.
        /// </summary>
        public FixedMatStateAlter(MaterialState[] states, bool overwrite)
        {
            _states = states;
            _overwrite = overwrite;
        }

        public void Alter(SearchConditionGroup group)
        {
            if (_overwrite || group.States.Count == 0)
                group.States = new System.Collections.Generic.List<MaterialState>(_states);
            else
                group.States = group.States.FindAll(s => Array.IndexOf(_states, s) >= 0);
        }
    }
}
