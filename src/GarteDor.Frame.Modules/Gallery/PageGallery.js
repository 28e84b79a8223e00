// PageGallery: a click on one of SubMenu's links ($filterType: rel is a page type's name, "All" first)
// shows only the gallery items of that type and moves SubMenu's selected class to the clicked item
$(function () {
    // SubMenu's block ran where the form begins, before its list: take its links again
    $filterType = $('a[rel="All"]').closest('ul').find('li a');

    var selectedClass = $filterType.first().parent().attr('class');
    // each gallery item has the id "id" + its number and its page type's name as its class or its header's
    var $items = $('[id]').filter(function () {
        return /^id\d+$/.test(this.id);
    });

    $filterType.click(function (event) {
        var type = $(this).attr('rel');

        if ($(this).attr('href') === '#')
            event.preventDefault();

        $filterType.parent().removeClass(selectedClass);
        $(this).parent().addClass(selectedClass);

        $items.each(function () {
            var $item = $(this);
            $item.toggle(type === 'All' || $item.hasClass(type) || $item.children('.' + type).length > 0);
        });
    });
});
