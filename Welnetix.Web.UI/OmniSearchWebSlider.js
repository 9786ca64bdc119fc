// Client side of OmniSearchWebSlider. The slider div (<id>_sl) carries start, stop, startPos,
// stopPos (range only), length, vertical, value/count/msg lists and the postback call; a handle
// (<id>_ba, <id>_bo) is dragged, or a value typed in <id>_ta / <id>_to, and the new
// "start[:stop]" position is posted back.
var omniSearchDrag = null;

function sliderOf(element) {
    return document.getElementById(element.id.substring(0, element.id.length - 3) + "_sl");
}

function sliderInt(slider, name) {
    return parseInt(slider.getAttribute(name), 10);
}

// Count and message shown for the positions: the sum of counts between the handles (range) or
// the count of the position itself.
function sliderShow(slider, startPos, stopPos) {
    var base = slider.id.substring(0, slider.id.length - 3);
    var values = (slider.getAttribute("value") || "").split(",");
    var counts = (slider.getAttribute("count") || "").split(",");
    var msgs = (slider.getAttribute("msg") || "").split("|");
    var range = slider.getAttribute("stopPos") != null;
    var count = 0, msg = "";
    for (var i = 0; i < values.length; i++) {
        var v = parseInt(values[i], 10);
        if (range ? (v >= startPos && v <= stopPos) : v == startPos) {
            count += parseInt(counts[i], 10) || 0;
            if (v == startPos && msgs[i]) msg = msgs[i];
        }
    }
    var element = document.getElementById(base + "_cl");
    if (element) element.innerHTML = count.toLocaleString();
    element = document.getElementById(base + "_ml");
    if (element && msg) element.innerHTML = msg;
    element = document.getElementById(base + "_ta");
    if (element) element.value = startPos;
    element = document.getElementById(base + "_to");
    if (element) element.value = stopPos;
}

function sliderPost(slider, startPos, stopPos) {
    var arg = slider.getAttribute("stopPos") != null ? startPos + ":" + stopPos : "" + startPos;
    eval(slider.getAttribute("postback").replace("o1s2h3", arg));
}

function onButtonDown(e, button) {
    e = e || window.event;
    var slider = sliderOf(button);
    var vertical = slider.getAttribute("vertical") == "True";
    omniSearchDrag = {
        button: button, slider: slider, vertical: vertical,
        stop: button.id.substring(button.id.length - 3) == "_bo",
        mouse: vertical ? e.clientY : e.clientX,
        offset: parseInt(vertical ? button.style.top : button.style.left, 10),
        startPos: sliderInt(slider, "startPos"),
        stopPos: slider.getAttribute("stopPos") != null ? sliderInt(slider, "stopPos") : sliderInt(slider, "stop")
    };
    omniSearchDrag.newStart = omniSearchDrag.startPos;
    omniSearchDrag.newStop = omniSearchDrag.stopPos;
    document.onmousemove = onButtonMove;
    document.onmouseup = onButtonUp;
    return false;
}

function onButtonMove(e) {
    e = e || window.event;
    var d = omniSearchDrag, s = d.slider;
    var start = sliderInt(s, "start"), stop = sliderInt(s, "stop");
    var pxPerValue = sliderInt(s, "length") / (stop - start);
    var px = (d.vertical ? e.clientY : e.clientX) - d.mouse;
    // A vertical slider grows upwards.
    var delta = Math.round((d.vertical ? -px : px) / pxPerValue);
    if (d.stop)
        d.newStop = Math.max(d.startPos, Math.min(stop, d.stopPos + delta));
    else
        d.newStart = Math.max(start, Math.min(d.stopPos, d.startPos + delta));
    var moved = Math.round(((d.stop ? d.newStop - d.stopPos : d.newStart - d.startPos)) * pxPerValue);
    if (d.vertical) d.button.style.top = (d.offset - moved) + "px";
    else d.button.style.left = (d.offset + moved) + "px";
    sliderShow(s, d.newStart, d.newStop);
    return false;
}

function onButtonUp(e) {
    var d = omniSearchDrag;
    document.onmousemove = null;
    document.onmouseup = null;
    omniSearchDrag = null;
    if (d.newStart != d.startPos || d.newStop != d.stopPos)
        sliderPost(d.slider, d.newStart, d.newStop);
}

// A value typed into the start (_ta) or stop (_to) box moves that handle.
function onValueChange(e, input) {
    var slider = sliderOf(input);
    var value = parseInt(input.value, 10);
    if (isNaN(value)) return;
    var startPos = sliderInt(slider, "startPos");
    var stopPos = slider.getAttribute("stopPos") != null ? sliderInt(slider, "stopPos") : startPos;
    if (input.id.substring(input.id.length - 3) == "_to") stopPos = value; else startPos = value;
    sliderPost(slider, startPos, stopPos);
}
