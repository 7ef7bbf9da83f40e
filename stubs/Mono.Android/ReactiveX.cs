// Stand-in for the RxJava types that the EvviRa binding's bookmark provider returns.
namespace ReactiveX
{
    public class Observable : Java.Lang.Object
    {
    }

    public class Completable : Java.Lang.Object
    {
    }
}
