// Tells the add-on what the page's localStorage holds now, so that it can restore a newer backup.
indocPost("HasHelium", { storage: indocStorage() });
