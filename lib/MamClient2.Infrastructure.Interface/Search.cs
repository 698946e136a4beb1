using System.Windows.Forms;
using Mam.EntityTransfer.Search;

namespace MamClient2.Infrastructure.Interface
{
    /// <summary>
    /// Changes the conditions of a search before it is sent.
    /// </summary>
    public interface ISearchConditionGroupAlter
    {
        void Alter(SearchConditionGroup group);
    }

    /// <summary>
    /// Tells whether an event comes from the panel that carries this tag.
    /// </summary>
    public class TagIndicator
    {
        string _tag;

        public TagIndicator(string tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// A sender matches when it is a control whose Tag is this tag.
        /// </summary>
        public bool IsMatch(object sender)
        {
            var control = sender as Control;
            return control != null && Equals(control.Tag, _tag);
        }
    }
}
