// Stand-in for the browser part of the BlazorTime package that ToLocal wraps: the <utc-to-local> element shows
// its "blazor-time-observer" UTC time in the browser's time zone, laid out by its "format" attribute
// (yyyy, mmmm, mmm, mm, dd, d, HH, hh, h, MM, ss, TT, tt).
(() => {
    const months = ["January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"];
    const pad = n => String(n).padStart(2, "0");
    function render(el) {
        const value = el.getAttribute("blazor-time-observer");
        const date = value ? new Date(value) : null;
        if (!date || isNaN(date)) { el.textContent = ""; return; }
        const h = date.getHours(), h12 = h % 12 || 12;
        const parts = { yyyy: date.getFullYear(), mmmm: months[date.getMonth()], mmm: months[date.getMonth()].slice(0, 3), mm: pad(date.getMonth() + 1),
            dd: pad(date.getDate()), d: date.getDate(), HH: pad(h), hh: pad(h12), h: h12, MM: pad(date.getMinutes()), ss: pad(date.getSeconds()),
            TT: h < 12 ? "AM" : "PM", tt: h < 12 ? "am" : "pm" };
        el.textContent = (el.getAttribute("format") || "yyyy-mm-dd HH:MM").replace(/yyyy|mmmm|mmm|mm|dd|d|HH|hh|h|MM|ss|TT|tt/g, t => parts[t]);
    }
    customElements.define("utc-to-local", class extends HTMLElement {
        static get observedAttributes() { return ["blazor-time-observer", "format"]; }
        connectedCallback() { render(this); }
        attributeChangedCallback() { render(this); }
    });
    window.blazorTime = { updateTag: render };
})();
