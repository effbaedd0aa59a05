/*
 * Exercises the custom WinForms buttons by painting them into bitmaps and checking pixels. Each
 * test puts its controls on a shown Form, captures images through Draw, and compares or scans them
 * with Same and Has. The group test works differently: it drives ShadowButtonGroup through its
 * Items list and checks the ShadowButtons the group then holds, including their text, vertical
 * order, Enabled state and the value ItemClick reports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.CtlExtend.ExButton;
using TorsaRen.Develop.CtlExtend;
using Xunit;

namespace TorsaRen.Tests
{
    public class ButtonTests
    {
        /// <summary>
        /// Renders the control at its current size into a new bitmap, so the image shows whatever
        /// state the control is in at call time (enabled, hovered, pressed); the caller owns the
        /// bitmap.
        /// </summary>
        private static Bitmap Draw(Control control)
        {
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
            return bmp;
        }

        /// <summary>
        /// Stops at the first differing pixel; b is read at a's coordinates, so b must be at least
        /// as large as a, which holds here because both come from Draw on the same control.
        /// </summary>
        private static bool Same(Bitmap a, Bitmap b)
        {
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }

        /// <summary>
        /// Returns true at the first pixel the predicate accepts; an image with no matching pixel
        /// yields false.
        /// </summary>
        private static bool Has(Bitmap bmp, Func<Color, bool> match)
        {
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (match(bmp.GetPixel(x, y))) return true;
            return false;
        }

        [Fact]
        public void PictureAndShadowButtonsPaintTextAndRunAfterPaint()
        {
            using (Form form = new Form())
            {
                PictureButton picture = new PictureButton { Text = "图片按钮", TextColor = Color.Red, Size = new Size(100, 40), BackColor = Color.White };
                ShadowButton shadow = new ShadowButton { Text = "阴影", Size = new Size(100, 30), ShadowColor = Color.Blue, Top = 50 };
                int painted = 0;
                // The handler counts calls and fills a 3 by 3 lime square at the origin, so a lime
                // pixel at (1,1) shows AfterPaint ran after the button drew itself.
                shadow.AfterPaint += (s, e) => { painted++; e.Graphics.FillRectangle(Brushes.Lime, 0, 0, 3, 3); };
                form.Controls.Add(picture);
                form.Controls.Add(shadow);
                form.Show();
                // The predicate selects strongly red pixels (R above 150, G and B below 100),
                // which on the white background can only come from the red text; once the button
                // is disabled, none may remain.
                Assert.True(Has(Draw(picture), c => c.R > 150 && c.G < 100 && c.B < 100));
                picture.Enabled = false;
                Assert.False(Has(Draw(picture), c => c.R > 150 && c.G < 100 && c.B < 100));
                Bitmap bmp = Draw(shadow);
                Assert.True(painted > 0);
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                // (98, 28) is two pixels in from the bottom right corner of the 100 by 30 shadow
                // button, where the blue shadow colour is expected.
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(98, 28).ToArgb());
            }
        }

        [Fact]
        public void ButtonGroupMakesButtonsOfItsItemsAndReportsClicks()
        {
            using (Form form = new Form())
            {
                ShadowButtonGroup group = new ShadowButtonGroup { Text = "操作", Size = new Size(400, 120) };
                form.Controls.Add(group);
                form.Show();
                group.Items.Add(new List<string> { "新增", "修改", "删除" });
                // The group's caption is itself a ShadowButton, so it is filtered out by its text;
                // this is also why the later counts include one extra button.
                List<ShadowButton> buttons = group.Controls.OfType<ShadowButton>().Where(b => b.Text != "操作").ToList();
                Assert.Equal(new[] { "新增", "修改", "删除" }, buttons.Select(b => b.Text));
                // Item buttons are expected stacked top to bottom in item order.
                Assert.True(buttons[0].Top < buttons[1].Top && buttons[1].Top < buttons[2].Top);
                string clicked = null;
                group.ItemClick += (s, e) => clicked = e.Value;
                buttons[1].PerformClick();
                Assert.Equal("修改", clicked);

                // Asking about a caption that has no button is expected to return false rather
                // than throw.
                group.SetItemEnabled("删除", false);
                Assert.False(group.GetItemEnabled("删除"));
                Assert.False(group.GetItemEnabled("没有"));
                // Replacing an item renames the existing button, so the list captured earlier sees
                // the new text.
                group.Items[0] = "添加";
                Assert.Equal("添加", buttons[0].Text);
                group.Items.RemoveAt(1);
                // Three is the two remaining item buttons plus the caption button; after Clear
                // only the caption button is left.
                Assert.Equal(3, group.Controls.OfType<ShadowButton>().Count());
                group.Items.Clear();
                Assert.Single(group.Controls.OfType<ShadowButton>());
                group.Items.Add(new List<string> { "新增", "打开" });
                ((System.Collections.IList)group.Items).Insert(0, "插入");
                // Insert through the non-generic IList puts the new item first, and disabling it
                // by caption must reach the button made for it.
                group.SetItemEnabled("插入", false);
                // Sorting by Top checks on-screen order rather than the order of the Controls
                // collection.
                buttons = group.Controls.OfType<ShadowButton>().Where(b => b.Text != "操作").OrderBy(b => b.Top).ToList();
                Assert.Equal(new[] { "插入", "新增", "打开" }, buttons.Select(b => b.Text));
                Assert.Equal(new[] { false, true, true }, buttons.Select(b => b.Enabled));
            }
        }

        [Fact]
        public void CrystalAndXpButtonsDrawNormalHoverAndPressedLooks()
        {
            using (Form form = new Form())
            {
                CrystalButton crystal = new CrystalButton { Text = "水晶", Size = new Size(100, 40), BackColor = Color.SteelBlue };
                WinxpButton xp = new WinxpButton { Text = "XP", Top = 60 };
                form.Controls.Add(crystal);
                form.Controls.Add(xp);
                form.Show();
                // Both buttons go through the same enter, press, release, leave sequence, with an
                // image captured in each state.
                foreach (ButtonBase button in new ButtonBase[] { crystal, xp })
                {
                    // This image is discarded so that normal is taken after a paint has already
                    // run, the same state the final Draw is in.
                    Draw(button);
                    Bitmap normal = Draw(button);
                    Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
                    Bitmap hover = Draw(button);
                    Ui.Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Bitmap pressed = Draw(button);
                    Ui.Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
                    // Each paint sets the crystal button's Region for the next one.
                    Draw(button);
                    Assert.False(Same(normal, hover), button.Text + " hover");
                    Assert.False(Same(hover, pressed), button.Text + " pressed");
                    // After release and leave, a fresh image must match normal exactly, so the
                    // look returns to its resting state.
                    Assert.True(Same(normal, Draw(button)), button.Text + " normal again");
                }
            }
        }
    }
}
