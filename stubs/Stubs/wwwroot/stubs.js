// Browser side of stand-ins in the Stubs library (the host page loads it once, before Blazor starts:
// <script src="_content/Stubs/stubs.js"></script>).
// - window.stubsHotKeys: Toolbelt.Blazor.HotKeys2 stand-in; a registered key combination calls
//   its HotKeys service (OnHotKey) and the browser's own action for it is stopped.
// - dragging the bar of an MSplitter (MASA Blazor stand-in) resizes its first pane within its
//   data-min..data-max percent.
(function () {
    var keys = {};
    document.addEventListener('keydown', function (e) {
        var mods = (e.shiftKey ? 1 : 0) | (e.ctrlKey ? 2 : 0) | (e.altKey ? 4 : 0) | (e.metaKey ? 8 : 0);
        Object.keys(keys).forEach(function (id) {
            var k = keys[id];
            if (k.code === e.code && k.mods === mods) {
                e.preventDefault();
                k.ref.invokeMethodAsync('OnHotKey', id);
            }
        });
    }, true);
    window.stubsHotKeys = {
        add: function (ref, id, mods, code) { keys[id] = { ref: ref, mods: mods, code: code }; },
        remove: function (id) { delete keys[id]; }
    };

    document.addEventListener('mousedown', function (e) {
        var bar = e.target.closest ? e.target.closest('[data-m-splitter-bar]') : null;
        var pane = bar && bar.previousElementSibling;
        if (!pane) {
            return;
        }
        e.preventDefault();
        var splitter = bar.parentElement;
        var min = parseFloat(pane.dataset.min || '0');
        var max = parseFloat(pane.dataset.max || '100');
        function move(ev) {
            var rect = splitter.getBoundingClientRect();
            var pct = (ev.clientX - rect.left) / rect.width * 100;
            pane.style.flexBasis = Math.max(min, Math.min(max, pct)) + '%';
        }
        function up() {
            document.removeEventListener('mousemove', move);
            document.removeEventListener('mouseup', up);
        }
        document.addEventListener('mousemove', move);
        document.addEventListener('mouseup', up);
    });
})();
