/*
 * Lets a user look up an invoice by number and either redirects to a receipt for an invoice that
 * is already paid, or shows the unpaid invoice with card choices and a Pay button. The markup is
 * built by hand in BuildRenderTree from the fields processing, searching, newInvoice, notFound and
 * selectedPaymentOption, which SearchForInvoice and SetPaymentOption change before each re-render.
 * Skeleton placeholders fill the details area while a lookup is running. After the first render a
 * DotNetObjectReference goes to a JavaScript helper, which can call back into the JSInvokable
 * methods to show messages, cancel, or pay.
 */
using SelneTra.Client.Components;
using SelneTra.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using Services.Shared.Models.CommunicationsParameters;
using Services.Shared.Models.Data;
using Services.Shared.Models.DTOs;

namespace SelneTra.Client.Pages;
[Route("/")]
public partial class Index : ComponentBase
{
    /// <summary>
    /// Added to elements as an attribute name with no value, so that scoped CSS rules, which match
    /// on this attribute, apply to this page's markup.
    /// </summary>
    private const string CssScope = "b-ut8y89wly1";

    private bool processing = false;
    private bool searching = false;
    private string searchValue { get; set; }
    private bool notFound = false;
    /// <summary>
    /// The container switches to the opened class once a search sets processing; no code here sets
    /// processing back to false.
    /// </summary>
    private string paymentStyle
    {
        get
        {
            if (!processing)
                return "payment-container-closed";
            else
                return "payment-container-opened";
        }
    }
    private InvoicePay? newInvoice;

    [Inject]
    private IJSRuntime JS { get; set; }
    [Inject]
    private NavigationManager navManager { get; set; }
    [Inject]
    private ISnackbar Snackbar { get; set; }
    [Inject]
    private IPaymentService PaymentService { get; set; }

    /// <summary>
    /// Sequence numbers must stay fixed for each source position, because the renderer matches
    /// frames by them when diffing. OpenDiv takes three numbers (sequence, +1, +2), so the numbers
    /// jump by three after each call, e.g. 3, then 7, then 10, then 13.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Invoices")));
        builder.CloseComponent();

        OpenDiv(builder, 3, "payment-container mt-4 " + paymentStyle);
        builder.AddMarkupContent(6, $"<h5 class=\"fw-bold text-secondary mb-4\" {CssScope}>Invoice Number</h5>");

        OpenDiv(builder, 7, "row gy-2 gy-lg-0");
        OpenDiv(builder, 10, "col-lg-9");
        builder.OpenElement(13, "input");
        builder.AddAttribute(14, "type", "search");
        // The pattern accepts one or two digits, a slash, then one or more digits, e.g. "12/3456"
        // matches but "123/4" does not.
        builder.AddAttribute(15, "data-inputmask", "'mask': '\\d{1,2}\\/\\d+'");
        builder.AddAttribute(16, "pattern", "\\d{1,2}\\/\\d+");
        // Every key press reaches the keyboard overload, but it searches only for the Enter keys.
        builder.AddAttribute(17, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, (KeyboardEventArgs e) => SearchForInvoice(e)));
        builder.AddAttribute(18, "class", "search-input border-rounded-15 form-control");
        builder.AddAttribute(19, "placeholder", "NNNN/NN");
        // With the oninput binder below, this forms a two-way binding: each keystroke writes the
        // text into searchValue, which the search methods send to the service.
        builder.AddAttribute(20, "value", BindConverter.FormatValue(searchValue));
        builder.AddAttribute(21, "oninput", EventCallback.Factory.CreateBinder(this, value => searchValue = value, searchValue));
        // This tells the renderer that the oninput binder keeps "value" current. Re-rendering
        // then does not overwrite what the user has typed in the box.
        builder.SetUpdatesAttributeName("value");
        builder.AddAttribute(22, CssScope);
        builder.CloseElement();
        builder.CloseElement();

        OpenDiv(builder, 23, "col-lg-3 d-grid");
        builder.OpenElement(26, "button");
        builder.AddAttribute(27, "class", "btn border-rounded-15 btn-primary p-2");
        builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SearchForInvoice()));
        builder.AddAttribute(29, CssScope);
        builder.AddContent(30, "Search");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Nothing below the search row renders until a search has started. The NotFound component
        // is always added in this state, and its Show parameter decides whether it is visible.
        if (processing)
        {
            if (searching)
            {
                OpenDiv(builder, 31, "container");

                OpenDiv(builder, 34, "row mt-4");
                OpenDiv(builder, 37, "col-6");
                AddSkeleton(builder, 40, "30%", "30px", SkeletonType.Text);
                AddSkeleton(builder, 41, "70%", "20px;");
                builder.CloseElement();
                OpenDiv(builder, 42, "col-6");
                AddSkeleton(builder, 45, "30%", "30px", SkeletonType.Text);
                AddSkeleton(builder, 46, "70%", "20px;");
                builder.CloseElement();
                builder.CloseElement();

                AddSkeleton(builder, 47, "80%", "30px", SkeletonType.Text);

                OpenDiv(builder, 48, "row align-center gap-lg-0 gap-3 mt-4 mt-lg-0 justify-content-center justify-space-lg-between");
                OpenDiv(builder, 51, "col-lg-9 row align-center justify-content-center justify-content-lg-start");
                AddSkeleton(builder, 54, "70px", "70px", SkeletonType.Rectangle, "m-1");
                AddSkeleton(builder, 55, "70px", "70px", SkeletonType.Rectangle, "m-1");
                AddSkeleton(builder, 56, "70px", "70px", SkeletonType.Rectangle, "m-1");
                builder.CloseElement();
                OpenDiv(builder, 57, "col-lg-3 mt-2 mt-lg-0");
                AddSkeleton(builder, 60, "150px", "60px", SkeletonType.Rectangle, "p-3 border-rounded-15");
                builder.CloseElement();
                builder.CloseElement();

                AddSkeleton(builder, 61, "60%", "20px", SkeletonType.Text);
                builder.CloseElement();
            }
            // searching is false here, so at most one of the skeleton block and the invoice block
            // renders at a time.
            if (newInvoice != null && !searching)
            {
                OpenDiv(builder, 62, "container");

                OpenDiv(builder, 65, "row mt-4");
                OpenDiv(builder, 68, "col-6");
                builder.AddMarkupContent(71, $"<h5 class=\"text-primary\" {CssScope}>Invoice Number</h5>");
                builder.OpenElement(72, "p");
                builder.AddAttribute(73, "class", "text-dark fs-5");
                builder.AddAttribute(74, CssScope);
                builder.AddContent(75, newInvoice.InvoiceNumber);
                builder.CloseElement();
                builder.CloseElement();
                OpenDiv(builder, 76, "col-6");
                builder.AddMarkupContent(79, $"<h5 class=\"text-primary\" {CssScope}>Amount</h5>");
                builder.OpenElement(80, "p");
                builder.AddAttribute(81, "class", "text-dark fs-5");
                builder.AddAttribute(82, CssScope);
                builder.AddContent(83, newInvoice.Amount);
                builder.AddContent(84, " ");
                builder.AddContent(85, newInvoice.CurrencyID);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(86, $"<h5 class=\"text-primary fw-bold\" {CssScope}>Choose your preferred payment method</h5>");

                OpenDiv(builder, 87, "row align-center gap-lg-0 gap-3 mt-4 mt-lg-0 justify-content-center justify-space-lg-between");
                OpenDiv(builder, 90, "col-lg-9 row align-center justify-content-center justify-content-lg-start");
                AddPaymentOption(builder, 93, "Imgs/meza.svg", "meza", "col-3 payment-option-img ", "meza");
                AddPaymentOption(builder, 94, "Imgs/mastercard.svg", "mc", "col-3 payment-option-img border-dark border-end border-start ", "mastercard");
                AddPaymentOption(builder, 95, "Imgs/visa.svg", "visa", "col-3 payment-option-img ", "visa");
                builder.CloseElement();
                OpenDiv(builder, 96, "col-lg-3 mt-2 mt-lg-0 d-grid");
                builder.OpenElement(99, "button");
                // The Pay button stays disabled until one of the card images has been clicked.
                builder.AddAttribute(100, "disabled", selectedPaymentOption == null);
                builder.AddAttribute(101, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToCheckOut()));
                builder.AddAttribute(102, "class", "btn border-rounded-15 btn-primary p-3");
                builder.AddAttribute(103, CssScope);
                builder.AddContent(104, "Pay");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(105, $"<p class=\"text-dark mt-2 mt-lg-4\" {CssScope}>By clicking <b class=\"text-dark\" {CssScope}>pay button</b> you are agreed to the <a href=\"https://payments-portal.example/terms-conditions/\" {CssScope}>terms and conditions</a></p>");
                builder.CloseElement();
            }
            builder.OpenComponent<NotFound>(106);
            builder.AddAttribute(107, "Show", notFound);
            builder.CloseComponent();
        }
        // Closes the outer payment container, the first div opened (sequence 3), which stays open
        // across all the branches above.
        builder.CloseElement();
    }

    /// <summary>
    /// Leaves the div open so the caller can add children, and each call needs a matching
    /// CloseElement. The callers' next sequence number must be at least sequence + 3.
    /// </summary>
    private static void OpenDiv(RenderTreeBuilder builder, int sequence, string cssClass)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.AddAttribute(sequence + 2, CssScope);
    }

    /// <summary>
    /// The region gives the skeleton its own sequence space, so the fixed inner numbers 0 to 5 do
    /// not clash with the caller's. Type and class are added only when given; otherwise MudSkeleton
    /// uses its own defaults.
    /// </summary>
    private static void AddSkeleton(RenderTreeBuilder builder, int sequence, string width, string height, SkeletonType? type = null, string? cssClass = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSkeleton>(0);
        builder.AddAttribute(1, "Animation", Animation.Pulse);
        if (type.HasValue)
            builder.AddAttribute(2, "SkeletonType", type.Value);
        if (cssClass != null)
            builder.AddAttribute(3, "Class", cssClass);
        builder.AddAttribute(4, "Width", width);
        builder.AddAttribute(5, "Height", height);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Uses a region for the same reason as AddSkeleton, so three calls with sequences 93, 94 and
    /// 95 can reuse inner numbers 0 to 5.
    /// </summary>
    private void AddPaymentOption(RenderTreeBuilder builder, int sequence, string src, string id, string cssClass, string option)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "src", src);
        builder.AddAttribute(2, "id", id);
        // Each cssClass argument ends with a space, so the selected class returned by StyleImage
        // is appended as a separate class name.
        builder.AddAttribute(3, "class", cssClass + StyleImage(option));
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetPaymentOption(option)));
        builder.AddAttribute(5, CssScope);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// e.Code names the physical key, so both the main Enter key and the keypad Enter start a
    /// search.
    /// </summary>
    private async Task SearchForInvoice(KeyboardEventArgs e)
    {
        if(e.Code == "Enter" || e.Code == "NumpadEnter")
        {
            await SearchForInvoice();
        }
    }

    /// <summary>
    /// The flags are set before the first await. Blazor re-renders a handler's component when it
    /// yields, so the skeletons show while the service calls run, and clearing newInvoice hides the
    /// previous result.
    /// </summary>
    private async Task SearchForInvoice()
    {
        Snackbar.Clear();

        processing = true;
        searching = true;
        newInvoice = null;
        notFound = false;

        // Paid invoices are checked first. A hit goes straight to the receipt page using
        // InvoiceID, and the unpaid lookup is skipped.
        var paidInv = await PaymentService.GetPaidInvoice(searchValue);

        if (paidInv.Success && paidInv.Data is not null)
        {
            searching = false;
            notFound = false;

            navManager.NavigateTo("/InvoiceReceipt?InvRef="+paidInv.Data.InvoiceID, false, false);
        }
        else
        {
            // Runs when the paid lookup failed or returned no data. A result counts only if
            // Success is true and Data is not null.
            var invoice = await PaymentService.GetInvoice(searchValue);
            if (invoice.Success && invoice.Data is not null)
            {
                newInvoice = invoice.Data;
                searching = false;
                notFound = false;
            }
            else
            {
                // Setting notFound shows the NotFound component, and the snackbar repeats the
                // message.
                searching = false;
                notFound = true;
                Snackbar.Add("Invoice Not Found!", Severity.Error);
            }
        }        
    }

    private string? selectedPaymentOption = null;
    /// <summary>
    /// Only stores the choice. The re-render after the click lets StyleImage highlight that image
    /// and enables the Pay button.
    /// </summary>
    private async Task SetPaymentOption(string option)
    {
        selectedPaymentOption = option;
        
    }

    /// <summary>
    /// Only reachable from the Pay button, which renders only when newInvoice is set, so the
    /// null-forgiving operators hold. "meza" goes to /meza, and any other option (mastercard or
    /// visa) goes to /VisaMaster. Invariant formatting keeps Amount culture-neutral, e.g. 12.5 and
    /// not 12,5.
    /// </summary>
    private async Task GoToCheckOut()
    {
        if(selectedPaymentOption == "meza")
            navManager.NavigateTo(FormattableString.Invariant($"/meza?InvoiceNumber={newInvoice!.InvoiceNumber}&Amount={newInvoice!.Amount}&CashID={newInvoice!.CashID}&PayType={selectedPaymentOption}"), false, false);
        else
            navManager.NavigateTo(FormattableString.Invariant($"/VisaMaster?InvoiceNumber={newInvoice!.InvoiceNumber}&Amount={newInvoice!.Amount}&CashID={newInvoice!.CashID}&PayType={selectedPaymentOption}"), false, false);
    }
    /// <summary>
    /// Returns the selected class only for the image whose option matches the stored choice, so at
    /// most one image is highlighted.
    /// </summary>
    private string StyleImage(string option)
    {
        if (option == selectedPaymentOption)
            return "payment-option-img-selected";
        else
            return "";
    }

    /// <summary>
    /// Kept in a field so the reference passed to JavaScript refers to this component instance for
    /// its callbacks.
    /// </summary>
    private DotNetObjectReference<Index> IndexDotnetOR;
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            IndexDotnetOR = DotNetObjectReference.Create(this);

            // Done only on the first render, so the helper gets the reference once per component
            // instance.
            await JS.InvokeVoidAsync("BlazorIndexHelper.Initalize", IndexDotnetOR);
        }
    }
    /// <summary>
    /// Clearing first leaves only the newest message on screen. ShowInfo does the same.
    /// </summary>
    [JSInvokable]
    public async Task ShowError(string message)
    {
        Snackbar.Clear();
        Snackbar.Add(message, Severity.Error);
    }
    [JSInvokable]
    public async Task ShowInfo(string message)
    {
        Snackbar.Clear();
        Snackbar.Add(message, Severity.Info);
    }
    [JSInvokable]
    public async Task CancelPayment()
    {
        // Returns to this page's own route.
        navManager.NavigateTo("/", false, false);
    }

    [JSInvokable]
    public async Task PayInvoice(InvoicePay invoice)
    {
        var res = await PaymentService.PayInvoice(invoice);

        if (res.Success)
        {
            navManager.NavigateTo("/InvoiceReceipt?InvRef=" + invoice.InvoiceNumber, false, false);
        }
    }
}
