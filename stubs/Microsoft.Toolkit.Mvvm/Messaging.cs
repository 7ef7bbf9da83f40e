// Stand-in for Microsoft.Toolkit.Mvvm.Messaging: the messenger of CommunityToolkit.Mvvm under the
// names the app uses. Register and Send are members of the messenger here, so they are found
// whether or not a file imports this namespace.
using System;
using CT = CommunityToolkit.Mvvm.Messaging;

namespace Microsoft.Toolkit.Mvvm.Messaging
{
    /// <summary>
    /// Unlike the toolkit's IMessenger, which declares token-based members and adds these overloads
    /// as extension methods, this interface has only these four members.
    /// </summary>
    public interface IMessenger
    {
        void Register<TMessage>(object recipient, CT.MessageHandler<object, TMessage> handler) where TMessage : class;

        void Register<TRecipient, TMessage>(TRecipient recipient, CT.MessageHandler<TRecipient, TMessage> handler) where TRecipient : class where TMessage : class;

        TMessage Send<TMessage>(TMessage message) where TMessage : class;

        void UnregisterAll(object recipient);
    }

    public static class WeakReferenceMessenger
    {
        public static IMessenger Default { get; } = new Messenger(CT.WeakReferenceMessenger.Default);

        private sealed class Messenger : IMessenger
        {
            private readonly CT.IMessenger inner;

            public Messenger(CT.IMessenger inner) => this.inner = inner;

            public void Register<TMessage>(object recipient, CT.MessageHandler<object, TMessage> handler) where TMessage : class
                => CT.IMessengerExtensions.Register(inner, recipient, handler);

            public void Register<TRecipient, TMessage>(TRecipient recipient, CT.MessageHandler<TRecipient, TMessage> handler) where TRecipient : class where TMessage : class
                => CT.IMessengerExtensions.Register(inner, recipient, handler);

            public TMessage Send<TMessage>(TMessage message) where TMessage : class
                => CT.IMessengerExtensions.Send(inner, message);

            public void UnregisterAll(object recipient) => inner.UnregisterAll(recipient);
        }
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
