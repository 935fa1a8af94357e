// The page script that ScriptEngine runs in each document (execScript) and then calls by name.
// A page's tree is an element's node with its child elements and its non-blank text nodes
// ("#text"); a path is the list of steps from HTML down, each the Index-th node of its TagName
// among its parent's. A text node wrapped by MelvoViaDecorateText (a span marked melvovia="1")
// stays "#text", so paths taken on the decorated page hold on the plain one.
var MelvoViaVersion = 1;

function MelvoViaIsText(n) {
    return n.nodeType == 3 || (n.nodeType == 1 && n.getAttribute('melvovia') == '1');
}

function MelvoViaKeep(n) {
    return n.nodeType == 1 || (n.nodeType == 3 && /\S/.test(n.nodeValue));
}

function MelvoViaName(n) {
    return MelvoViaIsText(n) ? '#text' : n.nodeName.toUpperCase();
}

function MelvoViaIndex(n) {
    var name = MelvoViaName(n), index = 0, s;
    for (s = n.previousSibling; s; s = s.previousSibling) {
        if (MelvoViaKeep(s) && MelvoViaName(s) == name) index++;
    }
    return index;
}

function MelvoViaString(v) {
    return typeof v == 'string' && v != '' ? v : null;
}

function MelvoViaNode(n) {
    var node = { TagName: MelvoViaName(n) }, children = [], c;
    if (MelvoViaIsText(n)) {
        node.InnerText = n.nodeType == 3 ? n.nodeValue : n.firstChild ? n.firstChild.nodeValue : '';
        return node;
    }
    node.ClassName = MelvoViaString(n.className);
    node.Id = MelvoViaString(n.id);
    node.Name = MelvoViaString(n.getAttribute('name'));
    node.HRef = MelvoViaString(n.href);
    node.Source = MelvoViaString(n.src);
    if (node.TagName == 'INPUT') {
        node.InputType = MelvoViaString(n.type);
        node.InputValue = MelvoViaString(n.value);
    }
    for (c = n.firstChild; c; c = c.nextSibling) {
        if (MelvoViaKeep(c)) children.push(MelvoViaNode(c));
    }
    node.ChildNodes = children;
    return node;
}

function MelvoViaJson(v) {
    var parts = [], k;
    if (v === null || v === undefined) return 'null';
    if (typeof v == 'number') return String(v);
    if (typeof v == 'string') {
        return '"' + v.replace(/[\\"\u0000-\u001f]/g, function (c) {
            return '\\u' + ('000' + c.charCodeAt(0).toString(16)).slice(-4);
        }) + '"';
    }
    if (v instanceof Array) {
        for (k = 0; k < v.length; k++) parts.push(MelvoViaJson(v[k]));
        return '[' + parts.join(',') + ']';
    }
    for (k in v) parts.push(MelvoViaJson(k) + ':' + MelvoViaJson(v[k]));
    return '{' + parts.join(',') + '}';
}

function MelvoViaGetDocumentTree() {
    return MelvoViaJson(MelvoViaNode(document.documentElement));
}

function MelvoViaGetTreeNode(element) {
    return MelvoViaJson(MelvoViaNode(element));
}

function MelvoViaGetPath(element) {
    var path = [], n;
    for (n = element; n && n.nodeType != 9; n = n.parentNode) {
        path.unshift({ TagName: MelvoViaName(n), Index: MelvoViaIndex(n), ClassName: MelvoViaIsText(n) ? null : MelvoViaString(n.className) });
    }
    return MelvoViaJson(path);
}

// steps: "HTML:0 BODY:0 TABLE:1 #text:0"; the first step is the root itself. A plain text node
// found at the end gives its element.
function MelvoViaGetElement(steps) {
    var s = steps.split(' '), n = document.documentElement, i, step, c, count;
    for (i = 1; i < s.length && n; i++) {
        step = s[i].split(':');
        count = 0;
        for (c = n.firstChild; c; c = c.nextSibling) {
            if (MelvoViaKeep(c) && MelvoViaName(c) == step[0] && count++ == step[1]) break;
        }
        n = c;
    }
    return n && n.nodeType == 3 ? n.parentNode : n;
}

function MelvoViaDecorateNode(n) {
    var c, next, span;
    for (c = n.firstChild; c; c = next) {
        next = c.nextSibling;
        if (c.nodeType == 3 && MelvoViaKeep(c)) {
            span = document.createElement('span');
            span.setAttribute('melvovia', '1');
            n.replaceChild(span, c);
            span.appendChild(c);
        } else if (c.nodeType == 1 && !MelvoViaIsText(c) && !/^(SCRIPT|STYLE|TEXTAREA|SELECT|OPTION|TITLE)$/.test(c.nodeName.toUpperCase())) {
            MelvoViaDecorateNode(c);
        }
    }
}

function MelvoViaDecorateText() {
    if (document.body) MelvoViaDecorateNode(document.body);
}

function MelvoViaUndecorateText() {
    var spans = document.getElementsByTagName('span'), i, span;
    for (i = spans.length - 1; i >= 0; i--) {
        span = spans[i];
        if (MelvoViaIsText(span)) {
            if (span.firstChild) span.parentNode.replaceChild(span.firstChild, span);
            else span.parentNode.removeChild(span);
        }
    }
}
