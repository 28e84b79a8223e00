// Menu: marks the menu item whose link is the current page (PageUrl and MenuId come from Menu's "ready" block)
$(function () {
    $('#' + MenuId + ' a').filter(function () {
        return $(this).attr('href') === PageUrl;
    }).parent('li').addClass('current');
});
