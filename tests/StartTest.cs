/*
 * xUnit tests that start the add-in through Harness and check what it leaves behind. The first
 * test waits for a toolbar, then matches the menu and toolbar item texts against ResourceString
 * lookups. The second test checks that disposing the harness raises Shutdown, and that a later
 * start exposes its add-in through Globals.ThisAddIn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using OutlookStandIn.Office;
using Xunit;

namespace YourAssistant4Outlook.Tests
{
    public class StartTest
    {
        [Fact]
        public void StartAddsMenuAndToolbarToExplorer()
        {
            using (Harness harness = Harness.Start())
            {
                // The item checks below run only after Pump returns, and its condition is that the
                // explorer has at least one toolbar.
                Harness.Pump(delegate
                {
                    return harness.Explorer.ToolStrips.Count > 0;
                });

                // The add-in's popup in the menu bar, with its three commands.
                ToolStripMenuItem menu = harness.Explorer.MenuStrip.Items.OfType<ToolStripMenuItem>()
                    .FirstOrDefault(i => i.Text == ResourceString.Get("TEXT_119"));
                Assert.NotNull(menu);
                List<string> commands = menu.DropDownItems.OfType<ToolStripItem>().Select(i => i.Text).ToList();
                Assert.Contains(ResourceString.Get("TEXT_45"), commands);
                Assert.Contains(ResourceString.Get("TEXT_46"), commands);
                Assert.Contains(ResourceString.Get("TEXT_47"), commands);

                // The add-in's toolbar, shown, with its analyzer, maintain and settings buttons.
                Assert.Single(harness.Explorer.ToolStrips);
                List<string> buttons = harness.Explorer.ToolStrips[0].Items.OfType<ToolStripItem>().Select(i => i.Text).ToList();
                Assert.Contains(ResourceString.Get("TEXT_51"), buttons);
                Assert.Contains(ResourceString.Get("TEXT_52"), buttons);
                // The TEXT_47 command is expected both in the menu and on the toolbar.
                Assert.Contains(ResourceString.Get("TEXT_47"), buttons);
            }
        }

        [Fact]
        public void CloseRunsShutdownAndAddInStartsAgain()
        {
            bool shutdown = false;
            using (Harness harness = Harness.Start())
            {
                // The handler is attached inside the using block, so the Dispose call at the end
                // of that block is what must raise Shutdown.
                harness.AddIn.Shutdown += delegate
                {
                    shutdown = true;
                };
            }
            Assert.True(shutdown);

            using (Harness harness = Harness.Start())
            {
                // Assert.Same requires the second start's add-in to be the same instance that
                // Globals exposes.
                Assert.Same(harness.AddIn, Globals.ThisAddIn);
            }
        }
    }
}
