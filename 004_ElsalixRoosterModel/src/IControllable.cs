using System;
using System.ComponentModel;
using Elsalix.ElsalixFrame.Interfaces;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Implementers raise PropertyChanged through INotifyPropertyChanged so that bound views see
    /// value and name changes.
    /// </summary>
    public interface IControllable : INotifyPropertyChanged
    {
        /// <summary>Get the friendly name of this control.</summary>
        string Name { get; }
        /// <summary>Name friendly name of control's parent object.</summary>
        string ParentName { get; }

        /// <summary>Gets the link type of this IControllable object.</summary>
        ControlLinkType LinkType { get; }
        /// <summary>Gets the collection of links associated with this IControllable object.</summary>
        LinkList ControlLinks { get; }
        /// <summary>Returns a Link object that contains a ControlParameterMapping whose controllable property references this instance of IControllable.</summary>
        Link ActiveLink { get; }

        /// <summary>Get whether the given control is considered read-only.</summary>
        bool IsReadOnly { get; }
        /// <summary>Get or set whether this controllable requires read/write access to perform actions. Controlable objects that do not require
        /// explicit permissions should set this property as read-only and always return false. For objects
        /// which need permissions to modify their value, the setter implementation should always throw
        /// if the read/write permission is not enabled in Rooster. </summary>
        bool RequireReadWrite { get; set; }
        /// <summary>Get whether the given control is RX/Input and able to have links bound</summary>
        bool IsLinkable { get; }
        /// <summary>Get whether the type that implements IControllable is a type that is inverted on it's own relative to physical ports.</summary>
        bool IsInverted { get; }
        /// <summary>Get the maximum count of mutually exclusive selections that comprise the control.</summary>
        int MaxSelectionCount { get; }
        /// <summary>Get a value indicating if this control object is a dynamic selector whose options 
        /// can be changed, added or removed.</summary>
        bool IsDynamicSelector {get;}
        
        /// <summary>Get the current count of mutually exclusive selections that comprise the control. In most cases, this should be equal to
        /// the MaxSelectionCount property.</summary>
        int SelectionCount { get; }

        // These interfaces are intended to prevent child classes from having to cast their Parent property
        // to the expected higher-level type for the controlled object.
        IRenamable Parent { get; }

        /// <summary>
        /// Answers only whether a link between this control and the given one is allowed; it
        /// creates nothing.
        /// </summary>
        bool CanCreateLink(IControllable controllable);

        /// <summary>
        /// The lowercase type is a reported Type, separate from GetType(), so it need not equal the
        /// implementer's runtime type.
        /// </summary>
        Type type { get; }
    }
}
