// Stand-in for Microsoft.Toolkit.Mvvm.Messaging: the messenger of CommunityToolkit.Mvvm under the
// names the app uses.
using System;
using CT = CommunityToolkit.Mvvm.Messaging;

namespace Microsoft.Toolkit.Mvvm.Messaging
{
    public static class WeakReferenceMessenger
    {
        public static CT.IMessenger Default => CT.WeakReferenceMessenger.Default;
    }

    public static class IMessengerExtensions
    {
        public static void Register<TMessage>(this CT.IMessenger messenger, object recipient, CT.MessageHandler<object, TMessage> handler)
            where TMessage : class
            => CT.IMessengerExtensions.Register(messenger, recipient, handler);

        public static void Register<TRecipient, TMessage>(this CT.IMessenger messenger, TRecipient recipient, CT.MessageHandler<TRecipient, TMessage> handler)
            where TRecipient : class
            where TMessage : class
            => CT.IMessengerExtensions.Register(messenger, recipient, handler);

        public static TMessage Send<TMessage>(this CT.IMessenger messenger, TMessage message)
            where TMessage : class
            => CT.IMessengerExtensions.Send(messenger, message);
    }
}

namespace Microsoft.Toolkit.Mvvm.Messaging.Messages
{
    public class ValueChangedMessage<T> : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<T>
    {
        public ValueChangedMessage(T value) : base(value)
        {
        }
    }
}
