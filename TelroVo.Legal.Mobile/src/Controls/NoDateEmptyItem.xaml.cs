/*
 * A XAML-built content view that exposes one bindable Subtitle text value for markup or bindings
 * to set.
 */
using global::Xamarin.Forms;
using global::Xamarin.Forms.Xaml;
namespace TelroVo.Legal.Mobile.Controls {
    using global::Xamarin.Forms;
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class NoDateEmptyItem : global::Xamarin.Forms.ContentView {
        
        /// <summary>
        /// Registers Subtitle with the binding system, defaulting to null, with no change callback
        /// and one-way flow unless a binding sets its own mode.
        /// </summary>
        public static global::Xamarin.Forms.BindableProperty SubtitleProperty =     global::Xamarin.Forms.BindableProperty.Create(             "Subtitle",             typeof(string),             typeof(NoDateEmptyItem),             default(string),             propertyChanged: null,             defaultBindingMode: global::Xamarin.Forms.BindingMode.OneWay);
        
        /// <summary>
        /// Reads and writes through SubtitleProperty, so bindings and direct assignment share one
        /// stored value.
        /// </summary>
        public string Subtitle {
            get {
                return ((string)(this.GetValue(NoDateEmptyItem.SubtitleProperty)));
            }
            set {
                this.SetValue(NoDateEmptyItem.SubtitleProperty, value);
            }
        }
        
        public NoDateEmptyItem() {
            // Loads the compiled XAML layout before any child element is used.
            this.InitializeComponent();
        }
    }
}
