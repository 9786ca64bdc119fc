// OmniSearch web control: the slider. Its div (id ..._sl) carries start/stop (value range), startPos/stopPos
// (picked values), length (track pixels), vertical, buttonSize, value/count/msg (per entry lists) and
// postback (the post-back call, with o1s2h3 standing for the argument "start:stop" or "stop").

var sliderDrag = null;

function sliderOf(element) {
    return document.getElementById(element.id.substring(0, element.id.length - 3) + "_sl");
}

function sliderInfo(slider) {
    var a = function (name) { return slider.getAttribute(name); };
    return {
        start: parseFloat(a("start")), stop: parseFloat(a("stop")), length: parseInt(a("length"), 10),
        vertical: a("vertical") == "True", gap: parseInt(a("buttonSize"), 10) + 4, range: a("stopPos") != null
    };
}

function sliderValue(info, pixels) {
    return Math.round(info.start + pixels * (info.stop - info.start) / info.length);
}

function sliderPost(slider, startValue, stopValue) {
    var arg = slider.getAttribute("stopPos") != null ? startValue + ":" + stopValue : "" + startValue;
    eval(slider.getAttribute("postback").replace("o1s2h3", arg));
}

// Shows the count and message of the entry the value falls in while dragging.
function sliderShow(slider, value) {
    var values = (slider.getAttribute("value") || "").split(","), index = -1;
    for (var i = 0; i < values.length; i++) if (parseFloat(values[i]) <= value) index = i;
    var id = slider.id.substring(0, slider.id.length - 3), count = document.getElementById(id + "_cl"), msg = document.getElementById(id + "_ml");
    if (index < 0) return;
    if (count && slider.getAttribute("count")) count.innerHTML = slider.getAttribute("count").split(",")[index];
    if (msg && slider.getAttribute("msg")) msg.innerHTML = slider.getAttribute("msg").split("|")[index] || "&nbsp;";
}

function onButtonDown(event, button) {
    var slider = sliderOf(button), info = sliderInfo(slider), stop = /_bo$/.test(button.id);
    var side = info.vertical ? "top" : "left";
    sliderDrag = {
        button: button, slider: slider, info: info, side: side, stop: stop,
        origin: parseInt(button.style[side], 10) - (info.vertical ? event.clientY : event.clientX),
        offset: stop ? info.gap : 0
    };
    document.onmousemove = onButtonMove;
    document.onmouseup = onButtonUp;
    return false;
}

function sliderPixels(event) {
    var d = sliderDrag, p = d.origin + (d.info.vertical ? event.clientY : event.clientX) - d.offset;
    return Math.max(0, Math.min(d.info.length, p));
}

function onButtonMove(event) {
    var d = sliderDrag, p = sliderPixels(event);
    d.button.style[d.side] = (p + d.offset) + "px";
    sliderShow(d.slider, sliderValue(d.info, p));
    return false;
}

function onButtonUp(event) {
    var d = sliderDrag, value = sliderValue(d.info, sliderPixels(event));
    document.onmousemove = document.onmouseup = null;
    sliderDrag = null;
    var startPos = parseFloat(d.slider.getAttribute("startPos")), stopPos = parseFloat(d.slider.getAttribute("stopPos"));
    if (d.stop) sliderPost(d.slider, startPos, Math.max(value, startPos));
    else sliderPost(d.slider, d.info.range ? Math.min(value, stopPos) : value, stopPos);
}

// A value typed in the start (_ta) or stop (_to) box.
function onValueChange(event, textBox) {
    var slider = sliderOf(textBox), value = parseFloat(textBox.value);
    if (isNaN(value)) return;
    var startPos = parseFloat(slider.getAttribute("startPos")), stopPos = parseFloat(slider.getAttribute("stopPos"));
    if (/_to$/.test(textBox.id)) sliderPost(slider, startPos, value);
    else sliderPost(slider, value, stopPos);
}
