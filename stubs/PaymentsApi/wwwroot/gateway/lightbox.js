// Stand-in for the Meza lightbox script: the gateway is a billing service and is not rebuilt here.
// It answers unpaid: a show ends in the configuration's cancelCallback, unless a test has called
// Lightbox.Checkout.completeNextWith(data), and then the next show calls completeCallback with
// that data. A configuration without MID ends in its errorCallback.
window.Lightbox = {
    Checkout: {
        configure: {},
        nextCompletion: null,
        showLightbox: function () {
            var configuration = Lightbox.Checkout.configure;
            var completion = Lightbox.Checkout.nextCompletion;
            Lightbox.Checkout.nextCompletion = null;
            setTimeout(function () {
                if (!configuration.MID)
                    configuration.errorCallback('The merchant id is missing');
                else if (completion === null)
                    configuration.cancelCallback();
                else
                    configuration.completeCallback(completion);
            });
        },
        completeNextWith: function (data) {
            Lightbox.Checkout.nextCompletion = data;
        }
    }
};
