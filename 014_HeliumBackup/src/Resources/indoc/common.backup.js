// Reports the page's localStorage to the add-on after each change the page makes to it. The
// functions are wrapped on Storage's prototype: a property set on localStorage itself is an item.
(function () {
    function wrap(name) {
        var original = Storage.prototype[name];
        Storage.prototype[name] = function () {
            var result = original.apply(this, arguments);
            if (this === localStorage && !window.heliumRestoring) {
                indocPost("HeliumUpdated", { storage: indocStorage() });
            }
            return result;
        };
    }
    wrap("setItem");
    wrap("removeItem");
    wrap("clear");
})();
