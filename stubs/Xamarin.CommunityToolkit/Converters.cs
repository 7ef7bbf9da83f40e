// Stand-in for Xamarin.CommunityToolkit (not served by NuGet here): the converters the app's XAML
// names.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Helpers
{
    /// <summary>
    /// Holds the converters the app's XAML names: null-or-empty tests for strings and lists, bool
    /// inversion, arithmetic on bound values, and counts of true values among several bindings.
    /// </summary>
    public enum MultiBindingCondition { None, All, Any, Exact, GreaterThan, LessThan }
}

namespace Xamarin.CommunityToolkit.Converters
{
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class InvertedBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    public class BooleanNegationConverter : InvertedBoolConverter
    {
    }

    public class IsNullOrEmptyConverter : OneWayConverter
    {
        internal static bool IsNullOrEmpty(object value) => value == null || (value is string text && text.Length == 0);

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => IsNullOrEmpty(value);
    }

    public class IsNotNullOrEmptyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !IsNullOrEmptyConverter.IsNullOrEmpty(value);
    }

    public class ListIsNullOrEmptyConverter : OneWayConverter
    {
        internal static bool IsNullOrEmpty(object value) => !(value is IEnumerable list) || !list.Cast<object>().Any();

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => IsNullOrEmpty(value);
    }

    public class ListIsNotNullOrEmptyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !ListIsNullOrEmptyConverter.IsNullOrEmpty(value);
    }

    /// <summary>Evaluates the arithmetic expression given as parameter with x standing for the value.</summary>
    public class MathExpressionConverter : OneWayConverter
    {
        internal static double Evaluate(string expression, params object[] values)
        {
            for (int i = values.Length - 1; i >= 0; i--)
            {
                var number = System.Convert.ToDouble(values[i], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                expression = expression.Replace("x" + i, number);
                if (i == 0)
                {
                    expression = expression.Replace("x", number);
                }
            }
            // DataTable.Compute knows only operators such as + - * / %, not functions like sin or
            // abs, which the toolkit's expression converter accepts.
            return System.Convert.ToDouble(new DataTable().Compute(expression, null), CultureInfo.InvariantCulture);
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Evaluate((string)parameter, value);
    }

    /// <summary>The same with x0, x1 ... standing for the bound values.</summary>
    public class MultiMathExpressionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) => MathExpressionConverter.Evaluate((string)parameter, values);

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>True when the bound bool values meet the condition: all, any, none, or a count of them.</summary>
    public class VariableMultiValueConverter : IMultiValueConverter, Xamarin.Forms.Xaml.IMarkupExtension<IMultiValueConverter>
    {
        public MultiBindingCondition ConditionType { get; set; }

        /// <summary>Compiled XAML takes the converter as a markup extension that gives itself.</summary>
        public IMultiValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

        object Xamarin.Forms.Xaml.IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;

        public int Count { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A null values array counts as zero of zero, so All and None both give true.
            var trueCount = values?.Count(value => value is bool b && b) ?? 0;
            var total = values?.Length ?? 0;
            return ConditionType switch
            {
                MultiBindingCondition.All => trueCount == total,
                MultiBindingCondition.Any => trueCount > 0,
                MultiBindingCondition.None => trueCount == 0,
                MultiBindingCondition.Exact => trueCount == Count,
                MultiBindingCondition.GreaterThan => trueCount > Count,
                MultiBindingCondition.LessThan => trueCount < Count,
                _ => false,
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
