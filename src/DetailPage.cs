/*
 * Shows one Actualites news item. A 250-unit-high header layers the featured image, a dark strip
 * and the title and date labels in an AbsoluteLayout. Below it come the HTML-decoded excerpt and
 * the link, all inside a ScrollView. A secondary toolbar item shares the title and link as text
 * through Xamarin.Essentials. All content comes from the item passed to the constructor and is set
 * once, at construction.
 */
using ALSAVEX.Database;
using ALSAVEX.Interfaces;
using Acr.UserDialogs;
using System;
using System.Net;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ALSAVEX
{
    public class DetailPage : ContentPage
    {
        ToDoDatabase database;
        Actualites contains_;
        public DetailPage(Actualites contains)
        {
            // contains must not be null, because its title is read before anything else.
            Title = contains.title;
            contains_ = contains;
            database = new ToDoDatabase();
            ToolbarItem share = new ToolbarItem(AppRessources.Share, Device.OnPlatform("ic_share_16pt", "ic_share_white_24dp", ""),
                    async () => {

                        // The shared text is built from the title and link captured from the
                        // constructor argument. The Title property is passed to the share request
                        // as its title.
                        await Share.RequestAsync(new ShareTextRequest
                        {
                            Text = "[ACTUALITES]\n" + contains.title + "\nLire l'article : " + contains.link + "\n",
                            Title = "ALSAVEX - Aéroport de Lomé"
                        });                      

                    }, ToolbarItemOrder.Secondary, 1);

            ToolbarItems.Add(share);


            var absLayout = new AbsoluteLayout
            {
                HeightRequest = 250,
                BackgroundColor= Color.White
            };

            var info = new Label
            {
                Text = contains.title,
                FontSize = 15,
                FontFamily = "avenir-roman",
                TextColor = Color.White
            };

            // In a .NET custom format, "/" and ":" are replaced by the current culture's date and
            // time separators, so the output is not fixed to slashes and colons. The two
            // timestamps go on separate lines.
            var date_ = new Label
            {
                Text = "Publié le : " + contains.date_gmt.ToString("dd/MM/yyyy HH:mm") + "\nModifié le : " + contains.modified_gmt.ToString("dd/MM/yyyy HH:mm"),
                FontSize = 11,
                TextColor = Color.FromHex("#ddd"),
                FontFamily = "avenir-roman"
            };

            var modified = new Label
            {
                Text = "Modifié le : " + contains.modified_gmt.ToString(),
                FontSize = 13,
                TextColor = Color.FromHex("#ddd"),
                FontFamily = "avenir-roman"
            };

          

            // The featured_media string is used directly as the image source. When it is null or
            // empty, a local placeholder is shown at 20x20 with AspectFit instead of filling the
            // header.
            var _image = new Image
            {
                Source = contains.featured_media,
                Aspect = Aspect.AspectFill
            };
            if (string.IsNullOrEmpty(contains.featured_media))
            {
                _image.Source = "news_new.png";
                _image.Aspect = Aspect.AspectFit;
                _image.HeightRequest = 20;
                _image.WidthRequest= 20;
            }

            // A 70% opaque black overlay keeps the white title readable over the image.
            var fillColorBoxView = new BoxView
            {
                Color = Color.Black.MultiplyAlpha(0.7)
            };


            var _labelurl = new Frame
            {
                Padding = new Thickness(10, 5),
                HasShadow = false,
                BackgroundColor = Color.Transparent,
                Content = new AwesomeHyperLinkLabel
                {
                    FontSize = 13,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black,
                    FontAttributes = FontAttributes.Bold,
                    Text = contains.link,
                    
                }
            };

            // WebUtility.HtmlDecode turns entities such as &amp; into characters, but it does not
            // remove tags from the excerpt.
            var _label_infomarge = new Frame
            {
                Padding = new Thickness(10, 5),
                HasShadow = false,
                BackgroundColor = Color.Transparent,
                Content = new Label
                {
                    Text = WebUtility.HtmlDecode(contains.excerpt_complete),
                    FontSize = 15,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black
                }
            };

            // With AbsoluteLayoutFlags.All, the bounds are proportions of the 250-high layout. The
            // overlay is full width, 0.3 high, with y=1 placing it flush at the bottom. The image
            // covers the whole area.
            AbsoluteLayout.SetLayoutFlags(fillColorBoxView,
                                           AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(_image,
                                           AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutBounds(fillColorBoxView, new Rectangle(0f, 1, 1, 0.3));
            AbsoluteLayout.SetLayoutBounds(_image, new Rectangle(0, .0, 1, 1));

            // The title and the dates use proportional position with automatic size. x=0.1 and
            // y=0.85 or 0.95 place them near the lower left, over the dark strip.
            AbsoluteLayout.SetLayoutFlags(info, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(info, new Rectangle(0.1, 0.85, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(date_, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(date_, new Rectangle(.1, .95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

          
           
            // Children are added in drawing order: the image first, the overlay above it, then the
            // labels on top. Adding the image later would hide the strip and the text.
            absLayout.Children.Add(_image);          
            absLayout.Children.Add(fillColorBoxView);
            absLayout.Children.Add(info);
            absLayout.Children.Add(date_);
           

            var scrollView = new ScrollView
            {
                Content = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Children = {
                        absLayout,
                        _label_infomarge,
                        _labelurl
                    }
                }
            }; 
            Content = scrollView;       

        }

        /// <summary>
        /// Replaces each "&amp;nbsp;", "&lt;p&gt;" and "&lt;/p&gt;" with one space. For example,
        /// "&lt;p&gt;a&amp;nbsp;b&lt;/p&gt;" becomes " a b ". A null argument throws on the first
        /// Replace.
        /// </summary>
        public string ReplaceWords(string old)
        {
            var new_ = old.Replace("&nbsp;", " ");
            new_ = new_.Replace("<p>", " ");
            new_ = new_.Replace("</p>", " ");
            return new_;
          
        }
    }
}
