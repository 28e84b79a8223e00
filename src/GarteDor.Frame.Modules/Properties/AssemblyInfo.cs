using System.Web.UI;

// The modules' scripts, stylesheet and image, served by WebResource.axd under the names the modules ask for
[assembly: WebResource("GarteDor.Frame.Modules.Navigation.Menu.js", "text/javascript")]
[assembly: WebResource("GarteDor.Frame.Modules.Gallery.PageGallery.js", "text/javascript")]
[assembly: WebResource("GarteDor.Frame.Modules.Gallery.Slider.Slider.js", "text/javascript")]
[assembly: WebResource("GarteDor.Frame.Modules.Rating.StarRating.star.js", "text/javascript")]
[assembly: WebResource("GarteDor.Frame.Modules.Rating.StarRating.star.css", "text/css")]
[assembly: WebResource("GarteDor.Frame.Modules.Rating.StarRating.star.png", "image/png")]
