// Stand-in for ZXing.Net.Mobile.Forms.ZXingDefaultOverlay: the hint texts shown above and below
// the camera picture.
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingDefaultOverlay : Grid
    {
        public static readonly BindableProperty TopTextProperty =
            BindableProperty.Create(nameof(TopText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty,
                propertyChanged: (b, o, n) => ((ZXingDefaultOverlay)b).topLabel.Text = (string)n);

        public static readonly BindableProperty BottomTextProperty =
            BindableProperty.Create(nameof(BottomText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty,
                propertyChanged: (b, o, n) => ((ZXingDefaultOverlay)b).bottomLabel.Text = (string)n);

        readonly Label topLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
        readonly Label bottomLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };

        public ZXingDefaultOverlay()
        {
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The middle row stays empty here; the ZXing overlay shades the top and bottom rows
            // and draws a red scan line in the middle.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Children.Add(topLabel, 0, 0);
            Children.Add(bottomLabel, 0, 2);
        }

        public string TopText
        {
            get => (string)GetValue(TopTextProperty);
            set => SetValue(TopTextProperty, value);
        }

        public string BottomText
        {
            get => (string)GetValue(BottomTextProperty);
            set => SetValue(BottomTextProperty, value);
        }
    }
}
