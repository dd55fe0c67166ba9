// Stand-in for the card gateway's hosted checkout script: the gateway is a billing service and is
// not rebuilt here. It answers unpaid: a show ends in the cancel callback, unless a test has
// called Checkout.completeNextWith(resultIndicator), and then the next show completes with it. A
// configure without a session id ends in the error callback. The callbacks are the global
// functions named by this script tag's data-complete, data-cancel and data-error attributes.
(function () {
    var script = document.currentScript;
    var nextResultIndicator = null;

    function callback(name, argument) {
        setTimeout(function () { window[script.getAttribute('data-' + name)](argument); });
    }

    window.Checkout = {
        configure: function (configuration) {
            if (!configuration.session || !configuration.session.id)
                callback('error', { cause: 'INVALID_REQUEST', explanation: 'The session id is missing' });
        },
        showLightbox: function () {
            if (nextResultIndicator === null) {
                callback('cancel');
            } else {
                callback('complete', nextResultIndicator);
                nextResultIndicator = null;
            }
        },
        completeNextWith: function (resultIndicator) {
            nextResultIndicator = resultIndicator;
        }
    };
})();
