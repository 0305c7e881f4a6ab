/*
 * Drives the picture board through the same setup Program does, then checks what it shows and what
 * it plays. Each test builds a Form1 by filling its name, imgname and count fields and fires
 * clicks and keys either through PerformClick or by invoking the protected On* handlers by
 * reflection. Sound checks take a Speaker mark before an action and then look for the recording's
 * samples after that mark. Tests run one at a time because they share Application.OpenForms, the
 * current directory and the one Speaker, and Dispose clears the forms and waits for quiet between
 * them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 意思表示.Tests
{
    public class BoardTests : IDisposable
    {
        static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The trailing "/" lets Recording and the board join a caption straight onto the folder,
        /// matching Program's expectation of a folder that ends with a separator.
        /// </summary>
        static readonly string Cards = Path.Combine(Here, "stubs", "cards") + "/";
        /// <summary>
        /// Eight captions cover the largest count in the layout theory, and the outside-range test
        /// doubles them to reach nine.
        /// </summary>
        static readonly string[] Captions = { "りんご", "みず", "おやつ", "といれ", "そと", "ねる", "あそぶ", "えほん" };

        public BoardTests()
        {
            // As on Windows, the program starts in its own folder, which holds System/.
            Environment.CurrentDirectory = Here;
        }

        public void Dispose()
        {
            // The open forms are copied to a list first, because disposing a form changes
            // Application.OpenForms while the loop walks it.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            // This runs after the forms are gone, so players they stopped are finalized before the
            // next test takes its mark.
            Speaker.Quiet();
        }

        // Sets the board up as Program does and shows it.
        static Form1 Board(params string[] captions)
        {
            Form1 board = new Form1();
            board.name = Cards;
            board.imgname = captions;
            // count is taken from the captions, as Program does, so the layout tests can vary it
            // from 1 to 9.
            board.count = captions.Length;
            board.Show();
            return board;
        }

        static T[] Shown<T>(Control parent) where T : Control
        {
            // Only visible controls are returned, so cards hidden behind the enlarged view drop
            // out even though they stay in Controls.
            return parent.Controls.OfType<T>().Where(c => c.Visible).ToArray();
        }

        static Button ButtonOf(Control parent, string text)
        {
            // Single throws unless exactly one visible button has the text, so a bare call also
            // serves as an assertion that the button is there.
            return Shown<Button>(parent).Single(b => b.Text == text);
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            // This looks up the non-public instance method that takes exactly the argument's
            // runtime type, for example OnKeyDown with KeyEventArgs, and calls it the way a real
            // input would.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        static void Touch(PictureBox picture)
        {
            // PictureBox offers no PerformClick, so OnClick is invoked directly.
            Raise(picture, "OnClick", EventArgs.Empty);
        }

        static void CtrlC(Form board)
        {
            Raise(board, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
        }

        /// <summary>
        /// For example, "みず" becomes the stub cards folder followed by "みず/みず.wav".
        /// </summary>
        static string Recording(string caption)
        {
            return Cards + caption + "/" + caption + ".wav";
        }

        [Fact]
        public void BoardOpensWithTheGivenCardsTheirCaptionsAndTheCallButton()
        {
            Form1 board = Board("りんご", "みず", "おやつ");

            Assert.Equal(new[] { "りんご", "みず", "おやつ" }, Shown<PictureBox>(board).Select(p => p.Name));
            Assert.All(Shown<PictureBox>(board), p => Assert.NotNull(p.Image));
            Assert.Equal(new[] { "りんご", "みず", "おやつ" }, Shown<Label>(board).Select(l => l.Text));
            Assert.Equal("せんせいをよぶ", Shown<Button>(board).Single().Text);
        }

        [Fact]
        public void TouchingACardEnlargesItAndPlaysItsRecording()
        {
            Form1 board = Board("りんご", "みず");
            PictureBox card = Shown<PictureBox>(board)[1];
            // The mark is taken before the touch, so only sound that comes after it counts.
            long mark = Speaker.Mark();

            Touch(card);

            PictureBox enlarged = Shown<PictureBox>(board).Single();
            Assert.Equal("みず", enlarged.Name);
            // The enlarged view is a separate PictureBox that shares the touched card's Image.
            Assert.Same(card.Image, enlarged.Image);
            Assert.True(enlarged.Width > card.Width && enlarged.Height > card.Height);
            Assert.Equal("みず", Shown<Label>(board).Single().Text);
            ButtonOf(board, "もどる");
            Assert.True(Speaker.Heard(Recording("みず"), mark));
        }

        [Fact]
        public void TouchingTheEnlargedPictureReplaysItThroughTheSharedPlayer()
        {
            Form1 board = Board("りんご", "みず", "おやつ", "といれ");
            long mark = Speaker.Mark();
            // Index 2 is the third card, おやつ.
            Touch(Shown<PictureBox>(board)[2]);
            Assert.True(Speaker.Heard(Recording("おやつ"), mark));
            mark = Speaker.Mark();

            Touch(Shown<PictureBox>(board).Single());

            Assert.True(Speaker.Heard(Recording("おやつ"), mark));
            // The replay stops with もどる like the first play, so no second player goes on.
            ButtonOf(board, "もどる").PerformClick();
            Assert.True(Speaker.Silenced());
        }

        [Fact]
        public void BackBringsTheCardsBackAndSilencesTheRecording()
        {
            Form1 board = Board("りんご", "みず");
            // The control count is taken before the touch so that it can be compared after もどる.
            int controls = board.Controls.Count;
            long mark = Speaker.Mark();
            Touch(Shown<PictureBox>(board)[0]);
            Assert.True(Speaker.Heard(Recording("りんご"), mark));
            Button back = ButtonOf(board, "もどる");
            // A touch gives the button the focus, as a click does.
            back.Focus();

            back.PerformClick();

            Assert.Equal(new[] { "りんご", "みず" }, Shown<PictureBox>(board).Select(p => p.Name));
            Assert.Equal(new[] { "りんご", "みず" }, Shown<Label>(board).Select(l => l.Text));
            Assert.Equal("せんせいをよぶ", Shown<Button>(board).Single().Text);
            // The focus leaves もどる for a live control, so Ctrl+C still reaches the board.
            Assert.True(ButtonOf(board, "せんせいをよぶ").Focused);
            // The enlarged view is gone from the form, not only hidden.
            Assert.Equal(controls, board.Controls.Count);
            Assert.True(Speaker.Silenced());
        }

        [Fact]
        public void CallButtonPlaysTheTeacherSound()
        {
            Form1 board = Board("りんご", "みず");
            long mark = Speaker.Mark();

            ButtonOf(board, "せんせいをよぶ").PerformClick();

            Assert.True(Speaker.Heard(Path.Combine(Here, "System", "ボタン", "せんせい.wav"), mark));
        }

        [Fact]
        public void CtrlCHidesTheBoardAndBackShowsItAgainAsItWas()
        {
            Form1 board = Board("りんご", "みず", "おやつ");

            CtrlC(board);

            Assert.False(board.Visible);
            // Single also checks that exactly one teacher screen is open.
            Form4 teacher = Application.OpenForms.OfType<Form4>().Single();
            Assert.True(teacher.Visible);

            ButtonOf(teacher, "もどる").PerformClick();

            Assert.True(board.Visible);
            // Form4 must close rather than hide, or a new one would be added on every Ctrl+C.
            Assert.Empty(Application.OpenForms.OfType<Form4>());
            Assert.Equal(new[] { "りんご", "みず", "おやつ" }, Shown<PictureBox>(board).Select(p => p.Name));
        }

        [Fact]
        public void EndOnTheTeacherScreenEndsTheProgram()
        {
            MethodInfo main = typeof(Form1).Assembly.GetType("意思表示.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // ended starts true, and only the timer's tick sets it to false.
            bool ended = true;
            // Should おわる leave the program running, this stops it after five seconds.
            Timer stuck = new Timer { Interval = 5000 };
            // ExitThread ends the message loop that Main started, so Invoke returns either way.
            stuck.Tick += (sender, e) => { ended = false; Application.ExitThread(); };
            EventHandler teacher = null;
            teacher = (sender, e) =>
            {
                // Idle fires again and again, so the handler removes itself first and runs only
                // once, after the board is up and the loop is running.
                Application.Idle -= teacher;
                stuck.Start();
                CtrlC(Application.OpenForms["Form1"]);
                ButtonOf(Application.OpenForms["Form4"], "おわる").PerformClick();
            };
            Application.Idle += teacher;

            // Main blocks in Application.Run until the message loop ends.
            main.Invoke(null, new object[] { new[] { Cards, "りんご", "みず" } });

            stuck.Dispose();
            Assert.True(ended);
            Assert.Empty(Application.OpenForms.Cast<Form>());
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        public void EachCountFrom2To8LaysOutThatManyCardsClearOfTheCallButtonAndEachOther(int count)
        {
            Form1 board = Board(Captions.Take(count).ToArray());

            PictureBox[] cards = Shown<PictureBox>(board);
            Assert.Equal(Captions.Take(count), cards.Select(p => p.Name));
            Rectangle call = ButtonOf(board, "せんせいをよぶ").Bounds;
            // Each card is checked against the call button, and each pair of cards is checked
            // once, with j always greater than i.
            for (int i = 0; i < count; i++)
            {
                Assert.False(cards[i].Bounds.IntersectsWith(call), cards[i].Name + " covers the call button");
                for (int j = i + 1; j < count; j++)
                    Assert.False(cards[i].Bounds.IntersectsWith(cards[j].Bounds), cards[i].Name + " covers " + cards[j].Name);
            }
        }

        [Fact]
        public void ACountOutside2To8GivesOnlyTheCallButton()
        {
            // The values 1 and 9 lie just outside the 2 to 8 range, and the doubled captions
            // supply enough names for nine.
            foreach (int count in new[] { 1, 9 })
            {
                Form1 board = Board(Captions.Concat(Captions).Take(count).ToArray());

                Assert.Empty(Shown<PictureBox>(board));
                Assert.Empty(Shown<Label>(board));
                Assert.Equal("せんせいをよぶ", Shown<Button>(board).Single().Text);
                // The board is disposed at once, so the first board does not stay open beside the
                // second.
                board.Dispose();
            }
        }
    }
}
