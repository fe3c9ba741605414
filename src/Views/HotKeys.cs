using System.Linq;
using System.Windows.Input;
using Selrabex.App.Constants;

namespace Selrabex.App.Views
{
    /// <summary>
    /// The hotkey choices: the unused option, then the key names that Key.ToString() gives.
    /// </summary>
    public static class HotKeys
    {
        public static string[] Items { get; } = new[] { AppConstants.SettingValue.defaultConnectSelected }
            .Concat(Enumerable.Range(0, 26).Select(i => (Key.A + i).ToString()))
            .Concat(Enumerable.Range(0, 12).Select(i => (Key.F1 + i).ToString()))
            .ToArray();
    }
}
