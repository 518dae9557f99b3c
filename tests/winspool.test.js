const test = require('node:test');
const assert = require('node:assert/strict');
const path = require('node:path');

// WindowsPrinterApi takes only strings, so node-api-dotnet's dynamic loading exposes it.
const dotnet = require('node-api-dotnet/net10.0');
dotnet.load(path.join(__dirname, '..', 'NativeUtils', 'bin', 'Debug', 'net10.0', 'NativeUtils.dll'));
const api = dotnet.NativeUtils.WindowsPrinterApi;
const printer = 'Stand-in Printer';

test('the spooler names its default printer and its port', () => {
  assert.equal(api.GetDefaultPrinterName(), printer);
  assert.equal(api.GetPrinterPortName(printer), 'USB001');
});

test('IsPrinterInstalled: the stand-in, an unknown and a blank name', () => {
  assert.deepEqual([api.IsPrinterInstalled(printer), api.IsPrinterInstalled('Nowhere'), api.IsPrinterInstalled(' ')],
    [true, false, false]);
});

test('EnumeratePaperSources reads each bin name within its 24-character slot', () => {
  assert.deepEqual([...api.EnumeratePaperSources(printer)].map((s) => [s.SourceName, s.RawKind]), [
    ['Automatically Select', 7],
    ['Tray 1', 257],
    ['Tray 2 (Lower)', 258],
    ['Manual Feed', 4],
    ['Bin 259', 259],
    ['Large Capacity Feeder 24', 260],
  ]);
});
