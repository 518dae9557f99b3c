const test = require('node:test');
const assert = require('node:assert/strict');
const { parse } = require('./bridge.js');

const formSource = { SourceName: 'FormSource', Kind: 'FormSource', RawKind: 15 };

test('without an options object every PrintOptions default stays', () => {
  assert.deepEqual(parse(), {
    UseDefaultPrinterSettings: false, UseLegacyPrinting: true, Color: null, PaperSource: formSource,
    PaperSize: null, PrinterResolution: null, Margins: null, Copies: null, Duplex: 'Default',
    Collate: false, Landscape: false, FromPage: null, ToPage: null, AutoResize: true, AutoRotate: false,
    PrintAsImage: false, PrinterName: null, Resolution: null, ScaleFactor: null,
    PrintJobName: 'Belnotix Print Job',
  });
});

test('orientation: landscape in any case, anything else portrait', () => {
  assert.equal(parse({ orientation: 'LandScape' }).Landscape, true);
  assert.equal(parse({ orientation: 'landscap' }).Landscape, false);
});

test('margins: the sides given, the missing ones 0', () => {
  assert.deepEqual(parse({ margins: { top: 36, left: 18 } }).Margins, { Left: 18, Right: 0, Top: 36, Bottom: 0 });
});

test('paperSize wins over media; names are normalised; an unknown one stays unset', () => {
  assert.equal(parse({ paperSize: 'A4 (210 x 297 mm)', media: 'letter' }).PaperSize.PaperName, 'A4');
  assert.equal(parse({ media: 'letter' }).PaperSize.PaperName, 'Letter');
  assert.equal(parse({ paperSize: 'B5' }).PaperSize, null);
});

test('printerResolution: a kind name in any case; an unknown name throws', () => {
  assert.deepEqual(parse({ printerResolution: 'hIGH' }).PrinterResolution, { Kind: 'High', X: 0, Y: 0 });
  assert.throws(() => parse({ printerResolution: 'ultra' }));
});

test('copies, page range, resolution and scale count only above 0', () => {
  const set = parse({ copies: 2, fromPage: 3, toPage: 5, resolution: 600, scaleFactor: 0.5 });
  assert.deepEqual(
    [set.Copies, set.FromPage, set.ToPage, set.Resolution, set.ScaleFactor, set.PrinterResolution],
    [2, 3, 5, 600, 0.5, { Kind: 'Custom', X: 600, Y: 600 }]);

  const unset = parse({ copies: 0, fromPage: -1, toPage: 0, resolution: -300, scaleFactor: 0 });
  assert.deepEqual(
    [unset.Copies, unset.FromPage, unset.ToPage, unset.Resolution, unset.ScaleFactor, unset.PrinterResolution],
    [null, null, null, null, null, null]);
});

test('duplex and sides map to Duplex; duplex wins; an unknown word leaves it unset', () => {
  assert.equal(parse({ duplex: 'one-sided', sides: 'two-sided-long-edge' }).Duplex, 'Simplex');
  assert.equal(parse({ sides: 'two-sided-long-edge' }).Duplex, 'Vertical');
  assert.equal(parse({ sides: 'Two-Sided-Short-Edge' }).Duplex, 'Horizontal');
  assert.equal(parse({ duplex: '2' }).Duplex, 'Vertical');
  assert.equal(parse({ duplex: 'both' }).Duplex, 'Default');
});

test('paperSource and mediaSource map by name without a printer', () => {
  assert.deepEqual(parse({ paperSource: 'tray-2' }).PaperSource, { SourceName: 'Tray2', Kind: 'Lower', RawKind: 0 });
  assert.deepEqual(parse({ paperSource: 'Manuelle Zufuhr' }).PaperSource,
    { SourceName: 'Manuelle Zufuhr', Kind: 'ManualFeed', RawKind: 4 });
  assert.deepEqual(parse({ mediaSource: ' auto ' }).PaperSource, { SourceName: ' auto ', Kind: 'AutomaticFeed', RawKind: 7 });
  assert.deepEqual(parse({ mediaSource: 'FormSource' }).PaperSource, formSource);
  assert.deepEqual(parse({ paperSource: 'tray-9' }).PaperSource, formSource);
});

test('paperSource is resolved against the named printer\'s own trays first', () => {
  const tray = (paperSource, printerName = 'Stand-in Printer') => parse({ printerName, paperSource }).PaperSource;

  assert.deepEqual(tray('tray 1'), { SourceName: 'Tray 1', Kind: 'Custom', RawKind: 257 });
  assert.deepEqual(tray('Tray 2'), { SourceName: 'Tray 2 (Lower)', Kind: 'Custom', RawKind: 258 });
  assert.deepEqual(tray('Manual Feed Tray'), { SourceName: 'Manual Feed', Kind: 'Custom', RawKind: 4 });
  assert.deepEqual(tray('tray-2', 'Nowhere'), { SourceName: 'Tray2', Kind: 'Lower', RawKind: 0 });
});
