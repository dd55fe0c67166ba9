// The client's own script: the functions that the pages call by name, and the gateways'
// callbacks, which reach the Index page through the reference that it hands over.
window.BlazorIndexHelper = {
    Initalize: function (indexReference) {
        BlazorIndexHelper.indexReference = indexReference;
    },
    invoke: function (method, argument) {
        return BlazorIndexHelper.indexReference.invokeMethodAsync(method, argument);
    }
};

// The invoice on the checkout page: both checkout pages carry it in their query.
function payInvoice() {
    var query = new URLSearchParams(location.search);
    return BlazorIndexHelper.invoke('PayInvoice', {
        invoiceNumber: query.get('InvoiceNumber'),
        amount: Number(query.get('Amount')),
        cashID: Number(query.get('CashID'))
    });
}

function cancelPayment() {
    return BlazorIndexHelper.invoke('CancelPayment');
}

function showError(message) {
    return BlazorIndexHelper.invoke('ShowError', String(message));
}

// Mastercard and Visa
function getVisaMasterSession(visaMasterCardReference) {
    return visaMasterCardReference.invokeMethodAsync('GetSession');
}

var masterCardModel;

function configureMasterCard(model) {
    masterCardModel = model;
    Checkout.configure({
        merchant: model.merchant,
        session: { id: model.sessionID },
        order: { id: model.invoiceID, amount: model.amount }
    });
}

function showMasterCardPage() {
    Checkout.showLightbox();
}

// Named by the card gateway's script tag: data-complete, data-cancel and data-error.
function completeCallback(resultIndicator) {
    if (resultIndicator === masterCardModel.successIndicator)
        payInvoice();
    else
        showError('The payment could not be verified');
}

function cancelCallback() {
    cancelPayment();
}

function errorCallback(error) {
    showError(error.explanation);
}

// Meza
function configureMeza(configuration) {
    Lightbox.Checkout.configure = {
        MID: configuration.merchantid,
        TID: configuration.mezaTerminalID,
        AmountTrxn: configuration.amountInPiasters,
        MerchantReference: configuration.invoiceID,
        TrxDateTime: configuration.trxDateTimeFormated,
        SecureHash: configuration.secureHash,
        completeCallback: function () { payInvoice(); },
        errorCallback: function (error) { showError(error); },
        cancelCallback: function () { cancelPayment(); }
    };
}

function showMezaPage() {
    Lightbox.Checkout.showLightbox();
}

// The receipt prints without the page's header, footer and Print button.
function setPrintChromeDisplay(display) {
    document.querySelectorAll('.app-header, .app-footer, #btnPay').forEach(function (element) {
        element.style.display = display;
    });
}

function preparForPrint() {
    setPrintChromeDisplay('none');
}

function resetAfterPrint() {
    setPrintChromeDisplay('');
}
