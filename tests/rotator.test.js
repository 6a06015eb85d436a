// One test for each job of the control, on tests/site served by example/run (ASP.NET on Mono behind
// nginx) and opened in Debian's Chromium.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { spawn, execFileSync } = require('node:child_process');
const fs = require('node:fs');
const path = require('node:path');
const { chromium } = require('playwright-core');

const root = path.join(__dirname, '..');
const site = path.join(__dirname, 'site');
const port = process.env.PORT || '8090';
const url = `http://127.0.0.1:${port}/`;
const interval = 400; // timerinterval of site/Default.aspx
let server, browser, page;
const sleep = ms => new Promise(r => setTimeout(r, ms));

before(async () => {
  fs.mkdirSync(path.join(site, 'empty'), { recursive: true });
  server = spawn(path.join(root, 'example', 'run'), [site], { env: { ...process.env, PORT: port }, detached: true, stdio: 'inherit' });
  for (let i = 0; !(await fetch(url).then(r => r.ok, () => false)); i++) {
    if (i > 120) throw new Error(`${url} did not answer`);
    await sleep(500);
  }
  browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu', '--disable-quic',
    '--no-first-run', '--disable-background-networking', '--disable-component-update', '--disable-sync'] });
  page = await browser.newPage();
});

after(async () => {
  if (browser) await browser.close();
  if (server) process.kill(-server.pid);
});

// Opens a page and returns the image list its script holds, in the server's order.
async function open(name) {
  const html = await (await page.goto(url + name)).text();
  const images = [...new Set([...html.matchAll(/aImages\[\d+\]="([^"]+)"/g)].map(m => m[1]))];
  return { html, images };
}
const value = id => page.locator(`[id$="${id}"]`).evaluate(e => e.value);
const src = () => page.locator('[id$="image"]').getAttribute('src');
const srcs = () => page.locator('[id$="image"]').evaluateAll(l => l.map(e => e.getAttribute('src')));
const showing = image => page.waitForFunction(s => document.querySelector('[id$="image"]').getAttribute('src') === s, image);
// Waits for three steps of the rotation, back to the first image, and returns the ms they took.
async function threeSteps(images) {
  const start = Date.now();
  for (const image of [images[1], images[2], images[0]]) await showing(image);
  return Date.now() - start;
}

test('1 render: buttons, hidden state and the first image from the markup', async () => {
  const { html, images } = await open('Default.aspx');
  assert.strictEqual(images.length, 3);
  assert.match(html, new RegExp(`<img id="[^"]+image"\\s*width="50"\\s*src="${images[0]}"`));
  for (const [id, caption] of [['Toggler', 'Halt'], ['previous', 'Back'], ['next', 'Fwd']]) {
    assert.strictEqual(await value(id), caption);
    assert.strictEqual(await page.locator(`[id$="${id}"]`).getAttribute('style'), 'color:red');
  }
  assert.strictEqual(await value('hdImageRotatorStat'), '1');
  assert.strictEqual(await page.locator('[id$="image"]').getAttribute('height'), null);
});

test('2 rotate: every interval to the next file, then back to the first', async () => {
  const { images } = await open('Default.aspx'); // one of them has a space in its name
  const took = await threeSteps(images);
  assert.ok(took > 2.5 * interval && took < 3 * interval + 500, `three steps took ${took} ms`);
});

test('3 next: pauses and steps forward, wrapping from the last to the first', async () => {
  const { images } = await open('Default.aspx');
  for (const image of [images[1], images[2], images[0]]) {
    await page.click('[id$="next"]');
    assert.strictEqual(await src(), image);
    assert.strictEqual(await page.locator('[id$="image"]').getAttribute('alt'), image);
  }
  assert.strictEqual(await value('Toggler'), 'Go');
  assert.strictEqual(await value('hdImageRotatorStat'), '0');
  await sleep(2 * interval);
  assert.strictEqual(await src(), images[0]);
  // Each rotator on a page drives its own elements.
  await open('Several.aspx');
  await page.locator('[id$="next"]').first().click();
  assert.deepStrictEqual(await srcs(), [images[1], 'start.png', 'start.png']);
});

test('4 previous: pauses and steps back, wrapping from the first to the last', async () => {
  const { images } = await open('Default.aspx');
  for (const image of [images[2], images[1]]) {
    await page.click('[id$="previous"]');
    assert.strictEqual(await src(), image);
  }
  assert.strictEqual(await value('Toggler'), 'Go');
  assert.strictEqual(await value('hdImageRotatorStat'), '0');
});

test('5 start/stop: a pause holds the image, a resume moves it again', async () => {
  const { images } = await open('Default.aspx');
  await page.click('[id$="Toggler"]');
  assert.strictEqual(await value('Toggler'), 'Go');
  await sleep(2 * interval);
  assert.strictEqual(await src(), images[0]);
  await page.click('[id$="Toggler"]');
  assert.strictEqual(await value('Toggler'), 'Halt');
  assert.strictEqual(await value('hdImageRotatorStat'), '1');
  await showing(images[1]);
  // A pause and a resume within one interval leave one timer running, not two.
  await open('Default.aspx');
  await page.click('[id$="Toggler"]');
  await page.click('[id$="Toggler"]');
  const took = await threeSteps(images);
  assert.ok(took > 2.5 * interval, `three steps took ${took} ms`);
});

test('6 start image: an empty or unset folder, and a render without an HttpContext', async () => {
  await open('Several.aspx');
  assert.deepStrictEqual((await srcs()).slice(1), ['start.png', 'start.png']);
  await sleep(2 * interval);
  assert.deepStrictEqual((await srcs()).slice(1), ['start.png', 'start.png']);
  const dll = path.join(root, 'src', 'bin', 'Debug', 'net48', 'ImageRotator.dll');
  const out = execFileSync('csharp', ['-r:System.Web.dll', `-r:${dll}`, '-e', 'var w = new System.IO.StringWriter(); ' +
    'new GarriTec.ImageRotator { imageFolder = "images", startImage = "start.png" }.RenderControl(new System.Web.UI.HtmlTextWriter(w)); ' +
    'System.Console.Write(w);'], { encoding: 'utf8' });
  assert.match(out, /<img id="[^"]+image"\s*src="start.png"/);
});
