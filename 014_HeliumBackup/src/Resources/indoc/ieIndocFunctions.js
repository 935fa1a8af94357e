// Internet Explorer's way to the add-on: the object it puts in the page as HeliumBackupExtension.
function indocPost(eventName, data) {
    window.HeliumBackupExtension.post(eventName, JSON.stringify(data));
}

// The page's localStorage as a flat map of strings.
function indocStorage() {
    var storage = {};
    for (var i = 0; i < localStorage.length; i++) {
        var key = localStorage.key(i);
        storage[key] = localStorage.getItem(key);
    }
    return storage;
}
