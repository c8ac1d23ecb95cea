// The app's own host-page functions that pages call through IJSRuntime (the host page loads this
// once, before Blazor starts: <script src="js/app.js"></script>).
// - getHeight(element): the element's rendered height in pixels (channel/one-touch tables).
// - getBoundingClientRect(element): the element's box {left, top, right, bottom, width, height}.
// - getViewportHeight() / getViewportWidth(): the window's inner size.
// - setupOnOutsideClick(element, dotNetRef): a click outside the element calls
//   dotNetRef.OnCloseVirtualScroll() (HSelect closes its drop-down list).
// - onNextOutsideClick(element, dotNetRef): the next click outside the element calls
//   dotNetRef.Close() (an open MxMenu closes), and still reaches its target.
// - downloadFileFromStream(fileName, streamRef): saves the stream's bytes as a file download.
window.getHeight = function (element) {
    return element ? element.getBoundingClientRect().height : 0;
};

window.getBoundingClientRect = function (element) {
    var r = element.getBoundingClientRect();
    return { left: r.left, top: r.top, right: r.right, bottom: r.bottom, width: r.width, height: r.height };
};

window.getViewportHeight = function () {
    return window.innerHeight;
};

window.getViewportWidth = function () {
    return window.innerWidth;
};

window.setupOnOutsideClick = function (element, dotNetRef) {
    document.addEventListener('click', function (e) {
        if (element && !element.contains(e.target)) {
            dotNetRef.invokeMethodAsync('OnCloseVirtualScroll');
        }
    });
};

window.onNextOutsideClick = function (element, dotNetRef) {
    document.addEventListener('click', function close(e) {
        if (!element.contains(e.target)) {
            document.removeEventListener('click', close, true);
            dotNetRef.invokeMethodAsync('Close');
        }
    }, true);
};

window.downloadFileFromStream = async function (fileName, streamRef) {
    var buffer = await streamRef.arrayBuffer();
    var url = URL.createObjectURL(new Blob([buffer]));
    var a = document.createElement('a');
    a.href = url;
    a.download = fileName || '';
    a.click();
    a.remove();
    URL.revokeObjectURL(url);
};
