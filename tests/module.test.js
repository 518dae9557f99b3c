const test = require('node:test');
const assert = require('node:assert/strict');
const fs = require('node:fs');
const os = require('node:os');
const path = require('node:path');
const { loadNativeUtils } = require('../start.js');

const { NativeUtils } = loadNativeUtils();
const dir = fs.mkdtempSync(path.join(os.tmpdir(), 'native-utils-'));
const pdfPath = path.join(dir, 'some.pdf');
fs.writeFileSync(pdfPath, '%PDF-1.4\n%%EOF\n');

test('NativeUtils is created and usable', () => {
  assert.equal(new NativeUtils().isUsable(), true);
});

test('initializeAsposeLicense: blank path, missing file, refused licence', () => {
  const print = new NativeUtils().printApi();
  const licensePath = path.join(dir, 'some.lic');
  fs.writeFileSync(licensePath, '<License/>');

  assert.equal(print.initializeAsposeLicense('  '), 1);
  assert.equal(print.initializeAsposeLicense(path.join(dir, 'missing.lic')), 2);
  assert.equal(print.initializeAsposeLicense(licensePath), 5);
});

test('printPdfFile gives UnsupportedPlatform off Windows, on either print path', () => {
  const print = new NativeUtils().printApi();

  assert.equal(print.printPdfFile({ filePath: pdfPath }), 3);
  assert.equal(print.printPdfFile({ filePath: pdfPath, options: { useLegacyPrinting: false } }), 3);
});
