/*
 * Steps through the 创建模板 wizard on a drawn image of the product. Answer runs a click while a timer
 * answers every message box it raises and collects their texts. The test declines the automatic
 * setup and checks the model built from the fields. It makes the first 完成 fail by removing the
 * folder and the second succeed. A fresh GeometryMatch then loads what was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HalconDotNet;
using Xunit;

namespace Geometry.Tests
{
    /// <summary>
    /// The 创建模板 wizard as the settings window opens it on the current image.
    /// </summary>
    public class TemplateWizardTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "wizard" + Guid.NewGuid().ToString("N"));

        public TemplateWizardTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The test deletes and recreates the folder, so it may be missing if an assert fails
            // in between.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Runs action, answering each message box it shows (Mono's MessageBoxForm);
        /// returns their texts.</summary>
        private static List<string> Answer(DialogResult answer, Action action)
        {
            var texts = new List<string>();
            // A WinForms Timer ticks on the UI thread, and a modal message box's own message loop
            // keeps it ticking while action blocks. Each box is found by its type name, its text
            // recorded, and its DialogResult set, which closes it.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)Field(box, "msgbox_text"));
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        [Fact]
        public void DeclinedAutoSetup_BuildsTheModelFromTheFields_And完成ReportsAFailedSave()
        {
            HObject image = ProductFixture.Draw(Path.Combine(folder, "shot.bmp"), (320, 240, 0));
            using (var wizard = new 创建模板(folder, "P", image))
            {
                wizard.Show();
                var next = (Button)Field(wizard, "iconButton_next");
                next.PerformClick();
                // The first click moves one step; the second raises the single question, and
                // Cancel declines the automatic setup.
                Assert.Equal(new[] { "是否自动设置参数?" }, Answer(DialogResult.Cancel, next.PerformClick));

                // the model is built from the fields: 角度步长 holds degrees, 0.05 rad by default
                HOperatorSet.GetShapeModelParams((HTuple)Field(wizard, "hv_ModelID"), out HTuple levels, out HTuple start, out HTuple extent, out HTuple angleStep, out HTuple scaleMin, out HTuple scaleMax, out HTuple scaleStep, out HTuple metric, out HTuple minContrast);
                // Compared to six decimals against the angle step of the model actually created.
                Assert.Equal(0.05, angleStep.D, 6);

                next.PerformClick();
                next.PerformClick();
                // After two more steps the find-count field shows 1, matching the one product
                // drawn.
                Assert.Equal("1", ((TextBox)Field(wizard, "textBox_findSum")).Text);

                var finish = (Button)Field(wizard, "iconButton_finish");
                // With the folder removed the first save fails; once it is recreated the second
                // save succeeds and sets the wizard's DialogResult to OK.
                Directory.Delete(folder, true);
                Assert.Equal(new[] { "保存失败！" }, Answer(DialogResult.OK, finish.PerformClick));
                Directory.CreateDirectory(folder);
                Assert.Equal(new[] { "保存完成！" }, Answer(DialogResult.OK, finish.PerformClick));
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
            }
            // A new GeometryMatch must be able to load product P from what 完成 wrote.
            Assert.True(new GeometryMatch().LoadParms(folder, "P"));
        }
    }
}
