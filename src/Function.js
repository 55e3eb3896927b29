// Helpers put before every script in Scripts/.

// Calls fn with each node of what xdocument.Select or NodeSelect returned; null (no match) calls nothing.
function forEachNode(nodes, fn) {
    if (nodes == null) return;
    for (var i = 0; i < nodes.length; i++) fn(nodes[i]);
}
