// OmniSearch web control: auto-complete of a text box over client callbacks.
// The text box carries "cb" (callback asking for keywords, argument acomText()) and "mk" (minimum
// keystrokes); its div carries "cb" (callback scrolling the list, argument acomScrollText()) and "dc".
// The answer lists entries separated by '~': "k" + 'v'|'h' (visible or not) + keyword [+ '|' + count],
// "u"/"d" + arrow image (scroll up/down), "p"/"n" (a previous/next page exists).

var acomTB = null, acomDiv = null, acomIndex = -1, acomScroll = "";

function acomRows() {
    return acomDiv ? acomDiv.getElementsByClassName("acomRow") : [];
}

function acomHide() {
    if (acomDiv) { acomDiv.style.display = "none"; acomDiv.innerHTML = ""; }
    acomIndex = -1;
}

function acomSelect(index) {
    var rows = acomRows();
    for (var i = 0; i < rows.length; i++) rows[i].className = i == index ? "acomRow acomSel" : "acomRow";
    acomIndex = index;
}

// Puts the picked keyword in the text box and posts it like a typed change.
function acomPick(row) {
    acomTB.value = row.getAttribute("kw");
    acomHide();
    if (acomTB.onchange) acomTB.onchange();
}

function acomKeyUp(event, textBox, divID) {
    var key = event.keyCode;
    if (key == 13 || key == 27 || key == 38 || key == 40) return key != 13;
    acomTB = textBox;
    acomDiv = document.getElementById(divID);
    var min = parseInt(textBox.getAttribute("mk") || "1", 10);
    if (textBox.value.length < min) { acomHide(); return true; }
    eval(textBox.getAttribute("cb"));
    return true;
}

function acomKeyDown(event, textBox, divID) {
    var rows = acomRows(), key = event.keyCode;
    if (key == 27) { acomHide(); return false; }
    if (rows.length == 0) return true;
    if (key == 40) { acomSelect(Math.min(acomIndex + 1, rows.length - 1)); return false; }
    if (key == 38) { acomSelect(Math.max(acomIndex - 1, 0)); return false; }
    if (key == 13 && acomIndex >= 0) { acomPick(rows[acomIndex]); return false; }
    return true;
}

function acomBlur() {
    // Later, so that a click on a row is taken first.
    setTimeout(acomHide, 200);
}

function acomText() {
    return acomTB.id + "~k" + acomTB.value;
}

function acomScrollText() {
    return acomTB.id + "~" + acomScroll;
}

function acomResult(result) {
    if (!acomDiv) return;
    acomDiv.innerHTML = "";
    acomIndex = -1;
    if (!result) { acomHide(); return; }
    var entries = result.split("~"), first = null;
    for (var i = 0; i < entries.length; i++) {
        var code = entries[i].charAt(0), div = document.createElement("div");
        if (code == "k") {
            if (entries[i].charAt(1) != "v") continue;
            var parts = entries[i].substring(2).split("|");
            if (first == null) first = parts[0];
            div.className = "acomRow";
            div.setAttribute("kw", parts[0]);
            div.innerHTML = parts[0] + (parts.length > 1 ? " <span class=\"acomCount\">" + parts[1] + "</span>" : "");
            div.onmousedown = function () { acomPick(this); };
        } else if (code == "u" || code == "d") {
            div.className = "acomArrow";
            div.innerHTML = entries[i].substring(1);
            div.setAttribute("code", code == "u" ? "p" : "n");
            div.onmousedown = function () {
                acomScroll = this.getAttribute("code") + acomDiv.getAttribute("first");
                eval(acomDiv.getAttribute("cb"));
            };
        } else continue;
        acomDiv.appendChild(div);
    }
    acomDiv.setAttribute("first", first || "");
    acomDiv.style.display = acomDiv.childNodes.length ? "block" : "none";
}

function acomScrollResult(result) {
    acomResult(result);
}
