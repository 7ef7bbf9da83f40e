// Stand-in for Microsoft.Toolkit.Mvvm (not served by NuGet here): the members the app calls,
// handed on to CommunityToolkit.Mvvm, its served successor.
using Microsoft.Toolkit.Mvvm.Messaging;

namespace Microsoft.Toolkit.Mvvm.ComponentModel
{
    public abstract class ObservableObject : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
    {
    }

    /// <summary>An observable object that sends and receives messages through a messenger.</summary>
    public abstract class ObservableRecipient : ObservableObject
    {
        protected ObservableRecipient() : this(WeakReferenceMessenger.Default)
        {
        }

        protected ObservableRecipient(IMessenger messenger)
        {
            Messenger = messenger;
        }

        protected IMessenger Messenger { get; }
    }
}
