// Swaps a post's heart between heart_on.png and heart_off.png, and turns the literal image source
// that its handler passes to NativeInvoker.likePost into the other one for the next tap.
function swapHeart(img) {
	var on = img.src.indexOf('heart_on.png') < 0;
	img.src = on ? 'heart_on.png' : 'heart_off.png';
	img.setAttribute('onclick', img.getAttribute('onclick').replace(on ? "'heart_on.png'" : "'heart_off.png'", on ? "'heart_off.png'" : "'heart_on.png'"));
}
