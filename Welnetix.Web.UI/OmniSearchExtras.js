// Client helpers that the Welnetix.Web.UI controls' markup calls.

// Startup script: a criteria tree item already chosen (its text is bold) shows the visited image.
function changeCriteriaTree() {
    var images = document.getElementsByTagName("img");
    for (var i = 0; i < images.length; i++) {
        var img = images[i];
        var row = img.parentNode ? img.parentNode.parentNode : null;
        if (img.src.indexOf("tree_item.gif") >= 0 && row && row.getElementsByTagName("b").length > 0)
            img.src = img.src.replace("tree_item.gif", "tree_visited_item.gif");
    }
}

// Image links (panel collapse, expand, help, close) dim while the mouse is over them.
function overImage(img, over) {
    img.style.opacity = over ? "0.6" : "";
}

// Automatic help: shows the control's omniSearch-helpText in the help panel's div while the
// control has the mouse or the focus. The div carries the server ID, possibly with the naming
// container's prefix.
function showHelp(control, show) {
    var target = control.getAttribute("omniSearch-helpTarget");
    var div = document.getElementById(target);
    if (!div) {
        var divs = document.getElementsByTagName("div");
        for (var i = 0; i < divs.length && !div; i++) {
            var id = divs[i].id;
            if (id.length > target.length && id.substring(id.length - target.length - 1) == "_" + target)
                div = divs[i];
        }
    }
    if (div)
        div.innerHTML = show ? control.getAttribute("omniSearch-helpText") : "";
}
