using System;
using System.Linq;
using System.Windows.Forms;
using Cognex.AlignmentSDK;
using Cognex.AlignmentSDK.Controls;
using Cognex.AlignmentSDK.Interfaces;

namespace Example
{
    /// <summary>
    /// Finds the align systems on the network, builds one from two free cameras when there is
    /// none, makes sure it has a recipe and shows it in an AlignSystemDisplay.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            using (var manager = new AlignSystemManager())
            {
                manager.RefreshCameraLists();
                IAlignSystem system = manager.AlignSystems.FirstOrDefault()
                    ?? manager.NewAlignSystem("Line1", "example system", manager.GetUnusedCameraInfos().Take(2).ToList());
                if (!system.IsConnected)
                    system.Connect();
                if (system.RecipeNames.Count == 0)
                    system.NewRecipe("Recipe1", "example recipe");

                var form = new Form { Text = "Align system " + system.Name, Width = 1000, Height = 600 };
                // Added once the window shows, so the display lays out its cameras at their real size.
                form.Shown += (s, e) =>
                {
                    form.Controls.Add(new AlignSystemDisplay(system) { Dock = DockStyle.Fill });
                    system.Cameras.ForEach(c => c.GetFeature(1).AcquireAndRun());
                };
                Application.Run(form);
            }
        }
    }
}
