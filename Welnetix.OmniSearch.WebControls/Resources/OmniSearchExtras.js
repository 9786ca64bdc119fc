// OmniSearch web control: help hover text, image hover, criteria tree marks and the search options pop-up.

// Shows the element's help text (attribute omniSearch-helpText) in the help panel's div
// (omniSearch-helpTarget); hiding puts back what the div held before.
function showHelp(element, show) {
    var target = document.getElementById(element.getAttribute("omniSearch-helpTarget"));
    if (!target) return;
    if (show) {
        if (target.omniSearchSaved == null) target.omniSearchSaved = target.innerHTML;
        target.innerHTML = element.getAttribute("omniSearch-helpText");
    } else if (target.omniSearchSaved != null) {
        target.innerHTML = target.omniSearchSaved;
        target.omniSearchSaved = null;
    }
}

function overImage(image, over) {
    image.style.opacity = over ? "0.6" : "";
}

// Marks the picked leaves of the criteria trees (shown bold) with the visited-item image.
function changeCriteriaTree() {
    var bold = document.querySelectorAll("div[id^='omniSearch-main'] a b");
    for (var i = 0; i < bold.length; i++) {
        var row = bold[i].parentNode.parentNode;
        var images = row ? row.parentNode.getElementsByTagName("img") : [];
        for (var j = 0; j < images.length; j++)
            if (/tree_item\.gif$/.test(images[j].src))
                images[j].src = images[j].src.replace(/tree_item\.gif$/, "tree_visited_item.gif");
    }
}

// Search options pop-up. inOptionsDiv is set while the mouse is over it; a click elsewhere closes it.
var inOptionsDiv = false;
var optionsDiv = null, optionsPrefix = null, optionsLinkID = null;

function optionsElement(suffix) {
    return document.getElementById(optionsPrefix + suffix);
}

// Callback argument asking for the current options ('g'); the div's ID is the link's ID + "opts".
function optionsGetArgs(linkClientID, divID, prefix) {
    optionsDiv = document.getElementById(divID);
    optionsPrefix = prefix;
    optionsLinkID = divID.substring(0, divID.length - 4);
    return optionsLinkID + "~g";
}

// The answer holds four flags: PowerSearch, AutoComplete, count, RollUp.
function optionsGetResult(result) {
    var names = ["_ps", "_ac", "_acc", "_ru"];
    for (var i = 0; i < names.length; i++) {
        var cb = optionsElement(names[i]);
        if (cb && result) cb.checked = result.charAt(i) == "1";
    }
    var list = optionsElement("_psl"), ps = optionsElement("_ps");
    if (list && ps) list.disabled = !ps.checked;
    if (optionsDiv) optionsDiv.style.display = "block";
}

// Callback argument setting the options ('s'): code letter + value, separated by '|'.
function optionsSetArgs(linkClientID) {
    var args = [], codes = { "_ps": "p", "_ac": "a", "_acc": "c", "_ru": "r" };
    for (var suffix in codes) {
        var cb = optionsElement(suffix);
        if (cb) args.push(codes[suffix] + (cb.checked ? "1" : "0"));
    }
    var list = optionsElement("_psl"), ps = optionsElement("_ps"), conn = optionsElement("_con");
    if (list) { list.disabled = !(ps && ps.checked); args.push("l" + list.value); }
    if (conn) args.push("n" + conn.value);
    return optionsLinkID + "~s" + args.join("|");
}

function optionsSetResult(result) {
}

document.addEventListener("click", function () {
    if (optionsDiv && !inOptionsDiv && optionsDiv.style.display == "block") optionsDiv.style.display = "none";
});
