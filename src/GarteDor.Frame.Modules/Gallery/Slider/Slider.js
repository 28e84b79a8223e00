// Slider: shows the links in #slider one at a time, the next after pauseTime ms (Slider's "readyNivo" block)
$(function () {
    var $slides = $('#slider a');
    var current = 0;

    $slides.hide().first().show();

    if ($slides.length > 1)
        setInterval(function () {
            $slides.eq(current).hide();
            current = (current + 1) % $slides.length;
            $slides.eq(current).show();
        }, pauseTime);
});
