// Stand-in for MaterialDesignThemes.Wpf (not served by NuGet here): the theme helper the program calls.
// It writes the theme brushes into Application.Current.Resources, where the program reads them with FindResource.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

[assembly: System.Windows.Markup.XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class PaletteHelper
    {
        // Swatch name -> (primary 500, primary 200, primary 700, accent 200, accent 400); no accent for brown, grey, bluegrey.
        static readonly Dictionary<string, string[]> Swatches = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "red", new[] { "#F44336", "#EF9A9A", "#D32F2F", "#FF5252", "#FF1744" } },
            { "pink", new[] { "#E91E63", "#F48FB1", "#C2185B", "#FF4081", "#F50057" } },
            { "purple", new[] { "#9C27B0", "#CE93D8", "#7B1FA2", "#E040FB", "#D500F9" } },
            { "deeppurple", new[] { "#673AB7", "#B39DDB", "#512DA8", "#7C4DFF", "#651FFF" } },
            { "indigo", new[] { "#3F51B5", "#9FA8DA", "#303F9F", "#536DFE", "#3D5AFE" } },
            { "blue", new[] { "#2196F3", "#90CAF9", "#1976D2", "#448AFF", "#2979FF" } },
            { "lightblue", new[] { "#03A9F4", "#81D4FA", "#0288D1", "#40C4FF", "#00B0FF" } },
            { "cyan", new[] { "#00BCD4", "#80DEEA", "#0097A7", "#18FFFF", "#00E5FF" } },
            { "teal", new[] { "#009688", "#80CBC4", "#00796B", "#64FFDA", "#1DE9B6" } },
            { "green", new[] { "#4CAF50", "#A5D6A7", "#388E3C", "#69F0AE", "#00E676" } },
            { "lightgreen", new[] { "#8BC34A", "#C5E1A5", "#689F38", "#B2FF59", "#76FF03" } },
            { "lime", new[] { "#CDDC39", "#E6EE9C", "#AFB42B", "#EEFF41", "#C6FF00" } },
            { "yellow", new[] { "#FFEB3B", "#FFF59D", "#FBC02D", "#FFFF00", "#FFEA00" } },
            { "amber", new[] { "#FFC107", "#FFE082", "#FFA000", "#FFD740", "#FFC400" } },
            { "orange", new[] { "#FF9800", "#FFCC80", "#F57C00", "#FFAB40", "#FF9100" } },
            { "deeporange", new[] { "#FF5722", "#FFAB91", "#E64A19", "#FF6E40", "#FF3D00" } },
            { "brown", new[] { "#795548", "#BCAAA4", "#5D4037", null, null } },
            { "grey", new[] { "#9E9E9E", "#EEEEEE", "#616161", null, null } },
            { "bluegrey", new[] { "#607D8B", "#B0BEC5", "#455A64", null, null } },
        };

        public void SetLightDark(bool isDark)
        {
            // Only these five brushes change here, while MaterialDesignThemes swaps a whole light
            // or dark theme dictionary that holds many more brushes.
            SetBrush("MaterialDesignPaper", isDark ? "#FF303030" : "#FFFAFAFA");
            SetBrush("MaterialDesignBody", isDark ? "#DDFFFFFF" : "#DD000000");
            SetBrush("MaterialDesignDivider", isDark ? "#1FFFFFFF" : "#1F000000");
            SetBrush("MaterialDesignSelection", isDark ? "#FF757575" : "#FFDEDEDE");
            SetBrush("MaterialDesignBackground", isDark ? "#FF000000" : "#FFFFFFFF");
        }

        public void ReplacePrimaryColor(string name)
        {
            string[] hues = Find(name);
            // Only the three background hues are set. The matching primary foreground brushes,
            // which MaterialDesignThemes also replaces, keep whatever value they had before.
            SetBrush("PrimaryHueMidBrush", hues[0]);
            SetBrush("PrimaryHueLightBrush", hues[1]);
            SetBrush("PrimaryHueDarkBrush", hues[2]);
        }

        public void ReplaceAccentColor(string name)
        {
            string[] hues = Find(name);
            if (hues[3] == null) throw new ArgumentException("No accent hues in swatch " + name);
            SetBrush("SecondaryAccentBrush", hues[3]);
            SetBrush("SecondaryAccentForegroundBrush", "#DD000000");
        }

        static string[] Find(string name)
        {
            string[] hues;
            if (name == null || !Swatches.TryGetValue(name, out hues)) throw new ArgumentException("No such swatch " + name);
            return hues;
        }

        static void SetBrush(string key, string color)
        {
            var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            Application.Current.Resources[key] = brush;
        }
    }
}
