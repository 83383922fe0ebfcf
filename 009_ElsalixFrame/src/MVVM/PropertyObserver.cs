using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Elsalix.ElsalixFrame.MVVM
{
    /// <summary>
    /// Runs a handler when a named property of a source changes. The source is held weakly, and
    /// the source's event holds the observer only weakly, so neither keeps the other alive.
    /// </summary>
    public class PropertyObserver<TPropertySource> where TPropertySource : INotifyPropertyChanged
    {
        #region Fields

        private readonly Dictionary<string, Action<TPropertySource>> _handlers = new Dictionary<string, Action<TPropertySource>>();
        private readonly WeakReference _sourceRef;
        private readonly WeakListener _listener;

        #endregion

        #region Constructors

        public PropertyObserver(TPropertySource propertySource)
        {
            if (propertySource == null)
            {
                throw new ArgumentNullException("propertySource");
            }
            _sourceRef = new WeakReference(propertySource);
            _listener = new WeakListener(this);
            propertySource.PropertyChanged += _listener.OnPropertyChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs handler with the source each time the property that expression names changes
        /// (replacing any handler that property had). Returns this observer, so calls chain.
        /// </summary>
        public PropertyObserver<TPropertySource> RegisterHandler(Expression<Func<TPropertySource, object>> expression,
            Action<TPropertySource> handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            _handlers[GetPropertyName(expression)] = handler;
            return this;
        }

        /// <summary>
        /// Stops running the handler of the property that expression names. Returns this observer.
        /// </summary>
        public PropertyObserver<TPropertySource> UnregisterHandler(Expression<Func<TPropertySource, object>> expression)
        {
            _handlers.Remove(GetPropertyName(expression));
            return this;
        }

        private static string GetPropertyName(Expression<Func<TPropertySource, object>> expression)
        {
            // A value-type property is boxed to object, which wraps the member in a conversion.
            Expression body = expression.Body;
            UnaryExpression conversion = body as UnaryExpression;
            if (conversion != null)
            {
                body = conversion.Operand;
            }
            MemberExpression member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not name a property: " + expression, "expression");
            }
            return member.Member.Name;
        }

        /// <summary>
        /// An empty or null property name (all properties changed) runs every handler.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            object source = _sourceRef.Target;
            if (source == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                foreach (Action<TPropertySource> handler in new List<Action<TPropertySource>>(_handlers.Values))
                {
                    handler((TPropertySource)source);
                }
            }
            else
            {
                Action<TPropertySource> handler;
                if (_handlers.TryGetValue(propertyName, out handler))
                {
                    handler((TPropertySource)source);
                }
            }
        }

        #endregion

        #region WeakListener

        /// <summary>
        /// What the source's event holds: a weak reference to the observer. Once the observer is
        /// collected, the next change unhooks it from the source.
        /// </summary>
        private sealed class WeakListener
        {
            private readonly WeakReference _observerRef;

            public WeakListener(PropertyObserver<TPropertySource> observer)
            {
                _observerRef = new WeakReference(observer);
            }

            public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                PropertyObserver<TPropertySource> observer = _observerRef.Target as PropertyObserver<TPropertySource>;
                if (observer != null)
                {
                    observer.OnPropertyChanged(e.PropertyName);
                }
                else if (sender is TPropertySource)
                {
                    ((TPropertySource)sender).PropertyChanged -= OnPropertyChanged;
                }
            }
        }

        #endregion
    }
}
