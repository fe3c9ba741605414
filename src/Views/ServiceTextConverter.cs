using System;
using System.Globalization;
using System.Windows.Data;
using Eonevpn.Core.Services;
using static Selrabex.App.Constants.AppConstants;

namespace Selrabex.App.Views
{
    /// <summary>
    /// A service's type text, or with the parameter "Pay" its pay type text; a service not in use
    /// shows as having none.
    /// </summary>
    public class ServiceTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isPay = "Pay".Equals(parameter);
            if (!(value is ServiceItemModel service) || !service.IsUsed)
                return isPay ? string.Empty : DisplayTexts.ServiceTypeEmpty;
            if (isPay)
                return service.PayType == "billing" ? DisplayTexts.PayTypeBilling : DisplayTexts.PayTypeNormal;
            return service.ServiceType == "dynamic" ? DisplayTexts.ServiceTypeDynamic : DisplayTexts.ServiceTypeStatic;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
