namespace Eonevpn.Core.UiActions
{
    /// <summary>
    /// A signal from a view model to its view: what happened, and what goes with it.
    /// </summary>
    public class UiSignal<TEvent, TPayload>
    {
        public UiSignal(TEvent @event, TPayload payload = default)
        {
            Event = @event;
            Payload = payload;
        }

        public TEvent Event { get; }
        public TPayload Payload { get; }
    }
}
