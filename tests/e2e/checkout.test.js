// End to end, from the README's start command, in Debian's headless Chromium.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const path = require('node:path');
const { chromium } = require('playwright-core');

const portal = 'http://127.0.0.1:5080/';
let server, browser, page;

before(async () => {
    server = spawn('dotnet', ['run', '--project', 'stubs/PaymentsApi'],
        { cwd: path.join(__dirname, '..', '..'), detached: true, stdio: 'ignore' });
    for (let waited = 0; ; waited += 1000) {
        try { if ((await fetch(portal)).ok) break; } catch { }
        if (waited > 240000) throw new Error('the portal did not start');
        await new Promise(resolve => setTimeout(resolve, 1000));
    }
    browser = await chromium.launch({
        executablePath: '/usr/bin/chromium',
        args: ['--no-sandbox', '--disable-gpu', '--disable-quic', '--no-first-run',
            '--disable-background-networking', '--disable-component-update', '--disable-sync']
    });
    page = await browser.newPage();
});

after(async () => {
    await browser?.close();
    process.kill(-server.pid);
});

async function payFor(invoiceNumber, option) {
    await page.fill('input[type=search]', invoiceNumber);
    await page.press('input[type=search]', 'Enter');
    await page.click('#' + option);
    await page.click('button:has-text("Pay")');
}

test('a card payment completed by the gateway opens a printable Paid receipt', async () => {
    assert.doesNotMatch(await (await fetch(portal + 'appsettings.json')).text(), /MezaMerchantKey|ApiPassword/);
    await page.goto(portal);
    await page.evaluate(() => {
        const configure = window.configureMasterCard;
        window.configureMasterCard = model => {
            configure(model);
            Checkout.completeNextWith(model.successIndicator);
        };
        window.print = () => {
            window.printedWithoutHeader = getComputedStyle(document.querySelector('.app-header')).display === 'none';
        };
    });
    await payFor('12/3456', 'mc');

    await page.waitForURL(portal + 'InvoiceReceipt?InvRef=12/3456');
    await page.getByText('Invoice Status : Paid').waitFor();
    await page.click('button:has-text("Print")');
    await page.waitForFunction(() => window.printedWithoutHeader !== undefined);
    assert.strictEqual(await page.evaluate(() => window.printedWithoutHeader), true);
    assert.ok(await page.isVisible('.app-header'));
});

test('a Meza payment left unpaid comes back to the search', async () => {
    await page.goto(portal);
    await payFor('34/5678', 'meza');

    await page.waitForFunction(() => location.pathname === '/' && location.search === ''
        && document.querySelector('input[type=search]').value === '');
    assert.strictEqual(await page.evaluate(() => Lightbox.Checkout.configure.MerchantReference), 'ME_345678');
});
