// Stand-in for DevExpress.XamarinForms.Popup (a paid control suite, not served here): the suite's
// start-up call. On the phone it registers the controls' renderers; headless there are none to register.
namespace DevExpress.XamarinForms.Popup
{
    public static class Initializer
    {
        public static void Init()
        {
        }
    }
}
