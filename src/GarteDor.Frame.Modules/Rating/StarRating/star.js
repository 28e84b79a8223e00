// StarRate: draws the .star-item divs of .star-container filled up to rate with the image (its top half an
// empty star, its bottom half a full one), lights them under the pointer, and on a click posts the chosen
// value (1 to the number of stars) with PageGuid (BasePage's startup script) to _ajaxRatePage
var _ajaxRatePage;

function StarRate(rate, imageUrl) {
    var $stars = $('.star-container .star-item');

    function fill(count) {
        $stars.each(function (i) {
            $(this).css('background', 'url(' + imageUrl + ') no-repeat 0 ' + (i < count ? '-16px' : '0'));
        });
    }

    fill(Math.round(rate));

    $stars.hover(function () {
        fill($stars.index(this) + 1);
    }, function () {
        fill(Math.round(rate));
    });

    $stars.click(function () {
        rate = $stars.index(this) + 1;
        $.post(_ajaxRatePage, { PageGuid: PageGuid, value: rate });
        fill(rate);
    });
}
