using System;
using Microsoft.Practices.CompositeUI;

namespace MamClient2.Infrastructure.Interface
{
    /// <summary>
    /// The presenter of a view; the WorkItem that builds it hands itself in.
    /// </summary>
    public abstract class Presenter<TView> : IDisposable
    {
        TView _view;

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Setting the view calls OnViewSet.
        /// </summary>
        public TView View
        {
            get { return _view; }
            set
            {
                _view = value;
                OnViewSet();
            }
        }

        protected virtual void OnViewSet()
        {
        }

        /// <summary>
        /// Called by the view once it is shown.
        /// </summary>
        public virtual void OnViewReady()
        {
        }

        protected void CloseView()
        {
            var view = _view as IDisposable;
            if (view != null)
                view.Dispose();
        }

        public virtual void Dispose()
        {
        }
    }
}
