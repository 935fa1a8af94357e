// Reports the page's localStorage to the add-on after each change the page makes to it.
(function () {
    function wrap(name) {
        var original = localStorage[name];
        localStorage[name] = function () {
            var result = original.apply(localStorage, arguments);
            indocPost("HeliumUpdated", { storage: indocStorage() });
            return result;
        };
    }
    wrap("setItem");
    wrap("removeItem");
    wrap("clear");
})();
