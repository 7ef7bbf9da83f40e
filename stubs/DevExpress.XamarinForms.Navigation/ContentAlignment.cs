// Stand-in for DevExpress.XamarinForms.Navigation (a paid control suite, not served here): how a tab
// view lines up its headers.
namespace DevExpress.XamarinForms.Navigation
{
    public enum ContentAlignment
    {
        Start,
        Center,
        End,
        Fill
    }
}
